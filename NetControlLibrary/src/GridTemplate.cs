using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BraleTra.ServiceTypes;

namespace NetControlLibrary
{
    /// <summary>
    /// A named layout of the metrics grid: its columns, the receivers whose rows it shows and
    /// whether the rows show accumulated or per-epoch values. The config keeps the templates as
    /// XML.
    /// </summary>
    public class GridTemplate
    {
        public GridTemplate()
        {
            Columns = new List<GridColumn>();
            Receivers = new List<UUID>();
        }

        public string Name { get; set; }
        public List<GridColumn> Columns { get; set; }

        /// <summary>
        /// UUID has no public members for the XML serializer, so the receivers are written as
        /// their text through ReceiverIds.
        /// </summary>
        [XmlIgnore]
        public List<UUID> Receivers { get; set; }

        [XmlArray("Receivers")]
        [XmlArrayItem("Receiver")]
        public string[] ReceiverIds
        {
            get { return Receivers == null ? null : Receivers.Select(r => r.ToString()).ToArray(); }
            set { Receivers = value == null ? new List<UUID>() : value.Select(UUID.Parse).ToList(); }
        }

        public bool EpochsAcc { get; set; }
    }
}
