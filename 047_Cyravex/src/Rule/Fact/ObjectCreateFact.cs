namespace Cyravex.Rule.Fact
{
    using System.Collections.Generic;
    using Collections.Generic;

    /// <summary>
    /// Fact asserting that an object is being created, together with the property values it is
    /// created with.
    /// </summary>
    public class ObjectCreateFact<TObject> : IObjectActionFact<TObject>
    {
        private Dictionary<string, object> _properties;

        /// <summary>
        /// Create a new Object
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="properties">All properties should be filled with their default values, otherwise the comparison function wont work correctly</param>
        public ObjectCreateFact(TObject obj, Dictionary<string, object> properties)
        {
            Object = obj;

            // AddRange is an extension from the Cyravex collections namespace and its null and
            // duplicate behaviour depends on that code; the lazy getter guarantees the target
            // dictionary exists.
            Properties.AddRange(properties, true);
        }

        public TObject Object { get; private set; }

        /// <summary>
        /// Created lazily on first read, so this never returns null.
        /// </summary>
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
