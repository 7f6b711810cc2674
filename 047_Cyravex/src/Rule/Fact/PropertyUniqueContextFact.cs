/*
 * Fact pairing a context with an object, the name of one of its properties and that property's new
 * value, all four set once in the constructor and read-only to callers.
 */
namespace Cyravex.Rule.Fact
{
    public class PropertyUniqueContextFact<TContext, TObject> : IPropertyUniqueContextFact<TContext, TObject>
    {
        public PropertyUniqueContextFact(TContext context, TObject obj, string propName, object newValue)
        {
            Context = context;
            Object = obj;
            PropertyName = propName;
            NewValue = newValue;
        }

        public TContext Context { get; private set; }

        public TObject Object { get; private set; }

        public string PropertyName { get; private set; }

        public object NewValue { get; private set; }
    }
}
