/*
 * Fact recording an object update with the property values being updated, kept in a dictionary
 * that is created on first access.
 */
namespace Cyravex.Rule.Fact
{
    using System.Collections.Generic;
    using Collections.Generic;

    public class ObjectUpdateFact<TObject> : IObjectActionFact<TObject>
    {
        private Dictionary<string, object> _properies;

        /// <summary>
        /// Update an Object
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="properies">The properties that are being updated</param>
        public ObjectUpdateFact(TObject obj, Dictionary<string, object> properies)
        {
            Object = obj;

            // Goes through the Properties getter so the dictionary exists before the caller's
            // entries are added by the AddRange extension.
            Properties.AddRange(properies, true);
        }

        public TObject Object { get; private set; }

        public Dictionary<string, object> Properties
        {
            get
            {
                if (_properies == null)
                {
                    _properies = new Dictionary<string, object>();
                }

                return _properies;
            }
        }
    }
}
