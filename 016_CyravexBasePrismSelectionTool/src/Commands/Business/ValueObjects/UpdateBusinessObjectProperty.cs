/*
 * Holds one property change for a business object: the object, the key and the new value. All
 * three are set by the constructor but remain writable afterwards. The value is typed as object,
 * so readers must cast it.
 */
using System.Diagnostics;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects
{
    [DebuggerDisplay("BusinessObject={BusinessObject}, Key={PropertyKey}, Value={PropertyValue}")]
    public class UpdateBusinessObjectProperty
    {
        public UpdateBusinessObjectProperty(IIdentifiable<string> businessObject, string key, object value)
        {
            BusinessObject = businessObject;
            PropertyKey = key;
            PropertyValue = value;
        }

        public IIdentifiable<string> BusinessObject { get; set; }

        public string PropertyKey { get; set; }

        public object PropertyValue { get; set; }
    }
}
