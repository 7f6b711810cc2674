/*
 * Holds key–value properties fixed at construction, plus a settable TextId that
 * RelationPropertyHelper returns when a relation matches.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform
{
    public class PropertyTuple
    {
        public PropertyTuple(IEnumerable<KeyValuePair<string, object>> properties)
        {
            Properties = properties;
        }

        public IEnumerable<KeyValuePair<string, object>> Properties { get; private set; }
        public string TextId { get; set; }
    }
}
