/*
 * Splits an XML document into a rules element and a parameters element and hands both to an
 * XmlBaseReader. Each property read makes the reader parse the XML again and returns a fresh tree.
 */
using System.Linq;
using System.Xml.Linq;

namespace NetFwBase
{
    public class FwBaseBuilder
    {
        private readonly XmlBaseReader _xmlBaseReader;

        public FwBaseBuilder(XContainer doc)
        {
            // The root's first child must hold the rules first and the parameters second; Nodes()
            // also counts comments, so none may come before these elements or the casts fail.
            var xdoc = (XContainer)doc.Nodes().ToList()[0];
            var xmlRules = (XContainer)xdoc.Nodes().ToList()[0];
            var xParameters = (XContainer)xdoc.Nodes().ToList()[1];
            _xmlBaseReader = new XmlBaseReader(xParameters, xmlRules);
        }

        public Data RulesTree
        {
            get { return _xmlBaseReader.GetRulesTree(); }
        }

        public FwPath DesctiptionTree
        {
            get
            {
                return _xmlBaseReader.GetDescriptionTree();
            }
        }
        
        public FwPath FullTree
        {
            get
            {
                return _xmlBaseReader.GetFullTree();
            }
        }
    }
}
