/*
 * XML-serialization shape of a ConfigEngineData root element: id, text and seriesIds attributes,
 * one PrimaryOrderNumber element and repeated AdditionalOrderNumber elements. All values stay raw
 * strings here.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    [XmlRoot(ElementName = "ConfigEngineData")] 
    public class ConfigEngineDataXml
    {
        [XmlAttribute(AttributeName = "id")]
        public string           Id { get; set; }

        [XmlAttribute(AttributeName = "text")]
        public string           Text { get; set; }

        /// <summary>
        /// Kept as one string, while ConfigEngineDataDef holds series ids as a set of integers.
        /// </summary>
        [XmlAttribute(AttributeName = "seriesIds")]        
        public string           SeriesIds { get; set; }

        [XmlElement(ElementName = "PrimaryOrderNumber")]
        public OrderNumberXml   PrimaryOrderNumber { get; set; }

        [XmlElement(ElementName = "AdditionalOrderNumber")]
        public List<OrderNumberXml>  AdditionalOrderNumbers { get; set; }
    }
}
