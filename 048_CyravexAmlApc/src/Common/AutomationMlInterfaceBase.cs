using System.Xml;
using Cyravex.Aml.Apc.Common.Extensions;
using Cyravex.Aml.Apc.Common.Interface;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.Common
{
    /// <summary>
    /// Kapselung der AutomationML-Schnittstelle ohne sprechende Property-Namen
    /// </summary>
    public class AutomationMlInterfaceBase : InterfaceClassType, IInterfaceBase
    {
        /// <summary>
        /// Values read back from XML may come as a node sequence; only the first node's Value is
        /// used, and an empty sequence gives null.
        /// </summary>
        protected string? GetStringValueFromXmlNode(object attributeValue)
        {
            // Textwerte in CAEX können als xml-kodierter Text auftreten (s-Klasse)
            // s xmlns="ed5c0da6-74a0-44dd-a830-08ef25b93b2d" xsi:schemaLocation="ed5c0da6-74a0-44dd-a830-08ef25b93b2d AutomationMLBaseRoleClassLib.xsd">&lt;![CDATA[342]]&gt;</s
    
            if (attributeValue is not IEnumerable<XmlNode>)
                return attributeValue.ToString();
            
            var xmlNode = attributeValue as IEnumerable<XmlNode>;
            return xmlNode?.FirstOrDefault()?.Value;
        }

        /// <summary>
        /// Setzt einen Attribut-Wert
        /// </summary>
        /// <param name="attributeName">Name des Attributes</param>
        /// <param name="value">neuer Wert</param>
        protected void SetAttributeValue(string attributeName, object? value)
        {
            // An empty name is rejected with ArgumentNullException as well.
            if (string.IsNullOrEmpty(attributeName))
                throw new ArgumentNullException(nameof(attributeName));
            // A null value is ignored, so null can never delete or blank out an attribute.
            if (value is null) return;

            // Attribut-Array (unschön aber wegen AML-Seriailizer nötig)
            var list = Attribute.ToList();
            var attr = list.FirstOrDefault(attr => attr.Name == attributeName);
            var dataType = value.GetAttributeDataType();
            if (attr is null)
            {
                // A new entry stores the value's ToString text, while an existing one keeps the
                // raw object; both are read back as text.
                list.Add(new AttributeType
                    {Name = attributeName, Value = value.ToString(), AttributeDataType = dataType});
            }
            else
            {
                attr.Name = attributeName;
                attr.Value = value;
                attr.AttributeDataType = dataType;
            }

            // zurück ins Attribut-Array
            Attribute = list.ToArray();
        }

        /// <summary>
        /// Liest einen Attribut-Wert als String wenn das Attribut existiert, ansonsten null
        /// </summary>
        /// <param name="attributeName">Name des Attributes</param>
        /// <returns>Attribut-Wert als String oder null</returns>
        protected string? TryGetAttributeValue(string attributeName)
        {
            if (string.IsNullOrEmpty(attributeName))
                throw new ArgumentNullException(nameof(attributeName));

            // Null-tolerant, unlike the setter: a null array or null entries simply give null.
            var attr = Attribute?.FirstOrDefault(attr => attr?.Name == attributeName);
            if (attr is null)
                return default;

            return GetStringValueFromXmlNode(attr.Value);
        }

        /// <inheritdoc />
        public IEnumerable<IAttribute> Attributes => Attribute == null
            ? Enumerable.Empty<IAttribute>()
            : Attribute.Map();
    }
}
