// Missing from the first commit: the root of Catalogs.xml (xsd style, as the item class beside it).
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Catalogs")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/Catalogs", IsNullable = false)]
    public class Catalogs
    {
        [XmlElement("Catalog")]
        public CatalogsCatalog[] Catalog { get; set; }
    }
}
