/*
 * Records a single property change as a snapshot holding the changed object, the property name,
 * and the old and new values. When the object is a GraphElement, it also copies the element's
 * name. Every property stays settable after construction.
 */
using System.Diagnostics;
using Cyravex.Graph;

namespace Cyravex.Business.ProductDefinition.Model
{
    [DebuggerDisplay("Name={ElementName}, ChangedProperty={ChangedProperty}, OldValue={OldValue}")]
    public class ChangeInfo
    {
        public ChangeInfo(object changedObject, string changedProperty, object oldValue, object newValue)
        {
            ChangedObject = changedObject;
            ChangedProperty = changedProperty;
            OldValue = oldValue;
            NewValue = newValue;

            // For any object that is not a GraphElement, including null, ElementName stays null.
            if (changedObject is GraphElement)
            {
                ElementName = (changedObject as GraphElement).Name;
            }
        }

        public string ElementName { get; set; }
        public object ChangedObject { get; set; }
        public string ChangedProperty { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }
}
