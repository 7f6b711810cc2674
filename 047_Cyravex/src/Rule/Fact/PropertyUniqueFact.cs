/*
 * Fact carrying an object, a property name and the new value for that property, set once by the
 * constructor.
 */
namespace Cyravex.Rule.Fact
{
    public class PropertyUniqueFact<TObject> : IPropertyUniqueFact<TObject>
    {
        public PropertyUniqueFact(TObject obj, string propName, object newValue)
        {
            Object = obj;
            PropertyName = propName;
            NewValue = newValue;
        }

        public TObject Object { get; private set; }

        public string PropertyName { get; private set; }

        public object NewValue { get; private set; }
    }
}
