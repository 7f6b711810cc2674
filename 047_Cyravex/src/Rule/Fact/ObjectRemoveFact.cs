namespace Cyravex.Rule.Fact
{
    using System.Collections.Generic;
    using Collections.Generic;

    /// <summary>
    /// Fact asserting that an object is being removed, optionally with property values that rules
    /// can inspect before removal.
    /// </summary>
    public class ObjectRemoveFact<TObject> : IObjectActionFact<TObject>
    {
        private Dictionary<string, object> _properties;

        /// <summary>
        /// Remove an Object
        /// </summary>
        /// <param name="obj"></param>
        public ObjectRemoveFact(TObject obj)
        {
            // With this constructor Properties stays empty but is never null, because the getter
            // creates it on first access.
            Object = obj;
        }

        /// <summary>
        /// Remove an Object with additional properties, e.g. their default values, might be relevant to rule checks before removing object
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="properties"></param>
        public ObjectRemoveFact(TObject obj, Dictionary<string, object> properties) : this(obj)
        {
            // Chained to the single-argument constructor, so Object is set before the properties
            // are copied in.
            Properties.AddRange(properties, true);
        }

        public TObject Object { get; private set; }

        public Dictionary<string, object> Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new Dictionary<string, object>();
                }

                return _properties;
            }
        }
    }
}
