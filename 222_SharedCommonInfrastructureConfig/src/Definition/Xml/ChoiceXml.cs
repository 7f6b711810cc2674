using System.Xml.Serialization;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Xml
{
    /// <summary>
    /// Mirrors a Choice element; attributes are kept as strings and converted and checked by the
    /// parser.
    /// </summary>
    public class ChoiceXml
    {
        [XmlAttribute("id")]
        public string? Id { get; set; }

        [XmlAttribute("text")]
        public string? Text { get; set; }

        [XmlAttribute("articleText")]
        public string? ArticleText { get; set; }

        [XmlAttribute("manufacturerText")]
        public string? ManufacturerText { get; set; }

        [XmlAttribute("value")]
        public string? Value { get; set; }

        [XmlAttribute("checked")]
        public string? Checked { get; set; }

        [XmlAttribute("default")]
        public string? Default { get; set; }

        /// <summary>
        /// A unique ID of a sub option related to this choice. Only for rendering.
        /// </summary>
        [XmlAttribute("subOptionId")]
        public string? SubOptionId { get; set; }

        /// <summary>
        /// Minimum value of the allowed number - only for numeric types
        /// </summary>
        [XmlAttribute("numMinimum")]
        public string? NumMinimum { get; set; }

        /// <summary>
        /// Maximum value of the allowed number - only for numeric types
        /// </summary>
        [XmlAttribute("numMaximum")]
        public string? NumMaximum { get; set; }

        /// <summary>
        /// Default value of the allowed number for the Numeric up/down control - only for numeric types
        /// </summary>
        [XmlAttribute("defaultInput")]
        public string? DefaultInput { get; set; }

        /// <summary>
        /// The calculated quantity value if it is present. Quantity can be '-1' if quantity is missing by purpose (this is used by second option question e.g.: "Hat the sent device protection ?"
        /// If quantity has "#input" as a value then the quantity is set to quantity of input control bound to current cascaded structure.
        /// </summary>
        [XmlAttribute("quantity")]
        public string? Quantity { get; set; }

        /// <summary>
        /// Conditions on a choice decide whether it is hidden; the parser treats a null list as
        /// having no conditions.
        /// </summary>
        [XmlElement(ElementName = "Condition")] 
        public List<ConditionXml> Conditions { get; set; }
        
        /// <summary>
        /// Iterated directly by the parser, so this list must be non-null when the choice is
        /// processed.
        /// </summary>
        [XmlElement(ElementName = "Consequence")] 
        public List<ConsequenceXml> Consequences { get; set; }

        /// <summary>
        /// Filled from the hidden attribute added before deserialization, not written by authors of
        /// the XML.
        /// </summary>
        [XmlAttribute]
        public int LineNumber { get; set; }
    }
}
