/*
 * Exposes a graph Node's properties as strings and rejects a null or empty key with
 * ArgumentException before the node is touched.
 */
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    internal class PropertyContainer
    {
        private readonly Node _node;

        public PropertyContainer(Node node)
        {
            _node = node;
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllProperties()
        {
            // Select is lazy, so the node's properties are read when the result is enumerated, and
            // each value is turned into text with ToString.
            return _node.GetPropertyDictionary().Select(kvp => new KeyValuePair<string, string>(kvp.Key, kvp.Value.ToString()!));
        }

        public string? GetProperty(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Invalid property name", nameof(key));
            }

            // When the node returns null for the key, null is returned instead of an exception.
            return _node.GetProperty(key)?.ToString();
        }

        public void RemoveProperty(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Invalid property name", nameof(key));
            }

            _node.RemoveProperty(key);
        }

        public void SetProperty(string key, string value)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new ArgumentException("Invalid property name", nameof(key));
            }

            // A null value is rejected, but an empty string is accepted and stored.
            ArgumentNullException.ThrowIfNull(value);

            _node.SetProperty(key, value, true);
        }
    }
}
