// Missing from the first commit: Articles.xml (the type code of each article), ArticlesDeviceTypes.xml (the articles of each device type) and ArticleImages.xml (the image properties of each article), xsd style as the schema classes beside them.
using System.Xml.Serialization;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService.Schemas
{
    /// <summary>
    /// XmlSerializer mapping of the root element; the document's root must be in this namespace, or
    /// Deserialize throws.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Articles")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/Articles", IsNullable = false)]
    public class Articles
    {
        /// <summary>
        /// Each Article element sits directly under the root with no wrapper element, one array
        /// entry apiece; the initializer gives a newly built instance an empty array instead of
        /// null.
        /// </summary>
        [XmlElement("Article")]
        public ArticlesArticle[] Article { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/Articles")]
    public class ArticlesArticle
    {
        /// <summary>
        /// Attributes are bound by property name, and an absent attribute leaves its property null.
        /// </summary>
        [XmlAttribute]
        public string Mlfb { get; set; }

        [XmlAttribute]
        public string Type { get; set; }
    }

    /// <summary>
    /// The same pattern under its own namespace; ArticleDeviceTypeCache reads these rows.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ArticlesDeviceTypes")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/ArticlesDeviceTypes", IsNullable = false)]
    public class ArticlesDeviceTypes
    {
        [XmlElement("ArticlesDeviceType")]
        public ArticlesDeviceTypesArticlesDeviceType[] ArticlesDeviceType { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ArticlesDeviceTypes")]
    public class ArticlesDeviceTypesArticlesDeviceType
    {
        /// <summary>
        /// ArticleDeviceTypeCache filters rows by this value and groups them by DeviceType.
        /// </summary>
        [XmlAttribute]
        public string Mlfb { get; set; }

        [XmlAttribute]
        public string DeviceType { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ArticleImages")]
    [XmlRoot(Namespace = "http://www.cyravex.de/XmlData/ArticleImages", IsNullable = false)]
    public class ArticleImages
    {
        [XmlElement("ArticleImage")]
        public ArticleImagesArticleImage[] ArticleImage { get; set; } = [];
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.cyravex.de/XmlData/ArticleImages")]
    public class ArticleImagesArticleImage
    {
        [XmlAttribute]
        public string Mlfb { get; set; }

        /// <summary>
        /// Bound to an attribute named exactly Attribut.
        /// </summary>
        [XmlAttribute]
        public string Attribut { get; set; }

        [XmlAttribute]
        public string PropertyName { get; set; }

        [XmlAttribute]
        public string PropertyValue { get; set; }
    }
}
