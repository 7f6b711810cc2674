/*
 * XML shape of one option. Id, output, text, render type, read-only, group text and quantity-check
 * attributes are raw strings. It holds repeated Condition, Choice and OptionExtension child
 * elements and one SubOption element holding nested options.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    public class OptionXml
    {
        [XmlAttribute(AttributeName = "id")]
        public string               Id { get; set; }

        [XmlAttribute(AttributeName = "output")]
        public string               Output { get; set; }

        [XmlAttribute(AttributeName = "text")]
        public string               Text { get; set; }

        [XmlAttribute(AttributeName = "renderType")]
        public string               RenderType { get; set; }

        /// <summary>
        /// Flags are strings here, while OptionDef stores ReadOnly and IgnoreQuantityCheck as
        /// booleans.
        /// </summary>
        [XmlAttribute(AttributeName = "readOnly")]
        public string               ReadOnly { get; set; }

        [XmlAttribute(AttributeName = "groupText")]
        public string               GroupText { get; set; }

        [XmlAttribute(AttributeName = "ignoreQuantityCheck")]
        public string               IgnoreQuantityCheck { get; set; }

        [XmlElement(ElementName = "Condition")]
        public List<ConditionXml>   Conditions { get; set; }

        [XmlElement(ElementName = "Choice")]
        public List<ChoiceXml>      Choices { get; set; }
        
        /// <summary>
        /// Nesting recurses through SubOptionXml.Options, which holds further OptionXml elements.
        /// </summary>
        [XmlElement(ElementName = "SubOption")]
        public SubOptionXml         SubOption { get; set; }

        [XmlElement(ElementName = "OptionExtension")]
        public List<OptionExtensionXml> OptionExtensions { get; set; }

        [XmlAttribute]
        public int                  LineNumber { get; set; }
    }
}
