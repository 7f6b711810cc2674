// Missing from the first commit: ArticleAvailabilities.xml, which articles are missing or not released (xsd style, as the schema classes beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ArticleAvailabilities")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/ArticleAvailabilities", IsNullable = false)]
    public class ArticleAvailabilities
    {
        [XmlElement("ArticleAvailability")]
        public ArticleAvailabilitiesArticleAvailability[] ArticleAvailability { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ArticleAvailabilities")]
    public class ArticleAvailabilitiesArticleAvailability
    {
        [XmlAttribute]
        public string Mlfb { get; set; }

        [XmlAttribute]
        public string BasedOnMlfbMissing { get; set; }

        [XmlAttribute]
        public string MileStone { get; set; }
    }
}
