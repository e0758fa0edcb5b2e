/*
 * Serializable status record for one link, holding link, decoder and station identifiers, the last
 * message, message counts, quality, latency and other text, all as strings. The serialized state
 * is the private DataMember fields plus the public DecoderIdType field. The properties pass values
 * through without checks, and Quality joins three of them into one comma-separated string.
 */
using System.Runtime.Serialization;

namespace BraleTra.ServiceTypes
{
    [DataContract]
    public class LinkInfo
    {
        /// <summary>
        /// DataContract serializes these fields by their own names, so renaming a field such as
        /// _staionId changes the serialized form even if the property keeps its name.
        /// </summary>
        [DataMember]
        private string _linkId;
        [DataMember]
        private string _decoderId;
        [DataMember]
        private string _staionId;
        [DataMember]
        private string _lastMessage;
        [DataMember]
        private string _messages;
        [DataMember]
        private string _corrMessages;
        [DataMember]
        private string _qualityPersents;
        [DataMember]
        private string _other;
        [DataMember]
        private string _latency;
        /// <summary>
        /// Public field, serialized directly under the name DecoderIdType.
        /// </summary>
        [DataMember]
        public string DecoderIdType;

        public string LinkId
        {
            get
            {
                return _linkId;
            }
            set
            {
                _linkId = value;
            }
        }

        public string DecoderId
        {
            get
            {
                return _decoderId;
            }
            set
            {
                _decoderId = value;
            }
        }

        public string staionId
        {
            get
            {
                return _staionId;
            }
            set
            {
                _staionId = value;
            }
        }

        public string lastMessage
        {
            get
            {
                return _lastMessage;
            }
            set
            {
                _lastMessage = value;
            }
        }

        public string Messages
        {
            get
            {
                return _messages;
            }
            set
            {
                _messages = value;
            }
        }


        public string CorrMessages
        {
            get
            {
                return _corrMessages;
            }
            set
            {
                _corrMessages = value;
            }
        }

        public string QualityPersents
        {
            get
            {
                return _qualityPersents;
            }
            set
            {
                _qualityPersents = value;
            }
        }

        public string Latency
        {
            get
            {
                return _latency;
            }
            set
            {
                _latency = value;
            }
        }
        public string Other
        {
            get
            {
                return _other;
            }
            set
            {
                _other = value;
            }
        }
    
        /// <summary>
        /// Joins QualityPersents, Latency and Other with commas, treating null as empty, then trims
        /// only trailing commas: 95, null, null gives 95, but null, 12, null gives ,12 because the
        /// leading comma stays.
        /// </summary>
        public string Quality
        {
            get
            {
                var res = string.Join(",", QualityPersents, Latency, Other);
                return res.TrimEnd(',');
            }
        }


    }
}
