/*
 * Converts sets of graph path properties to and from one XML "properties" element, reusing the
 * property element handling of GraphElementXmlSerializer.
 */
namespace Cyravex.Business.SelectionTool.Helper
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Collections.Generic;
    using Cyravex.Graph;

    public class GraphPathSerializer : GraphElementXmlSerializer
    {



        #region Public Methods and Operators

        public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> Deserialize(string value)
        {
            var identifiableAssociation = new IdentifiableAssociation();
            // The properties are read onto a temporary association, then
            // IdentifiableAssociationHelper hands them back as graph path entries.
            DeserializeProperties(XElement.Parse(value), identifiableAssociation);

            return IdentifiableAssociationHelper.GetGraphPathProperties(identifiableAssociation);
        }

        public string Serialize(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> values)
        {
            // OfType<object> drops null elements, so values for which CreatePropertyElement
            // returns null are left out.
            var properties = new XElement(
                XName.Get("properties"),
                values.Select(value => CreatePropertyElement(value.Key, value.Value)).OfType<object>().ToArray());
            return properties.ToString(SaveOptions.DisableFormatting);
        }

        #endregion
    }
}
