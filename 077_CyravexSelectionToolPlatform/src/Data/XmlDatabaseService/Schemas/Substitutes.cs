// Missing from the first commit: Substitutes.xml, the successor of an order number with its flag (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Substitutes")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/Substitutes", IsNullable = false)]
    public class Substitutes
    {
        [XmlElement("Substitute")]
        public SubstitutesSubstitute[] Substitute { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Substitutes")]
    public class SubstitutesSubstitute
    {
        [XmlAttribute]
        public string OriginalMlfb { get; set; }

        [XmlAttribute]
        public string SubstituteMlfb { get; set; }

        [XmlAttribute]
        public string Flag { get; set; }
    }
}
