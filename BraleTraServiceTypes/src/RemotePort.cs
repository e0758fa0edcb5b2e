using System.Runtime.Serialization;
using System.Globalization;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Remote port contains information about protocol type
    /// </summary>
	[DataContract]
	public class RemotePort
	{
        #region Properties
        /// <summary>
        /// uuid
        /// </summary>
        [DataMember]
        private UUID _uuid;
        public UUID uuid
        {
            get { return _uuid; }
            set { _uuid=value; }
        }

        /// <summary>
        /// Connection protocol type
        /// </summary>
        [DataMember]
		private ConnectionProtocolType _protocolType;
		public ConnectionProtocolType ProtocolType
		{
			get { return _protocolType; }
            set { _protocolType = value; }
		}

        /// <summary>
        /// Additional info
        /// </summary>
        [DataMember]
		private string _info;
		public string Info
		{
			get { return _info; }
            set { _info = value; }
		}
        #endregion

        /// <summary>
        /// Converts remote port to string representation
        /// </summary>
		public override string ToString()
		{
			// The values are joined with spaces, so a null uuid or a null Info shows up as an
			// empty field.
			return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", uuid, this.ProtocolType, this.Info);
		}
	}
}
