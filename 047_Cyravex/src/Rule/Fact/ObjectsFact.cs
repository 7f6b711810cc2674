/*
 * Fact holding a collection of objects, copied into a list when constructed and exposed as a
 * sequence.
 */
namespace Cyravex.Rule.Fact
{
    using System.Collections.Generic;
    using System.Linq;

    public class ObjectsFact<T> : IObjectsFact<T>
    {
        private List<T> _objects;

        public ObjectsFact(IEnumerable<T> objects)
        {
            // ToList takes a snapshot, so later changes to the source are not seen; a null
            // sequence throws here.
            _objects = objects.ToList();
        }

        public IEnumerable<T> Objects
        {
            get
            {
                if (_objects == null)
                {
                    _objects = new List<T>();
                }
                return _objects;
            }
        }
    }
}
