using System.Xml.Linq;

namespace Cyravex.Xml
{
    /// <summary>
    /// Writes a container's properties element (see <see cref="KeyValueContainerXmlSerializer" />).
    /// </summary>
    public static class KeyValueContainerXmlExtensions
    {
        public static XElement CreatePropertiesElement<TKey, TValue>(this IKeyValueContainer<TKey, TValue> container, IEnumerable<TKey> blackList = null)
        {
            return KeyValueContainerXmlSerializer.CreatePropertiesElement(container, blackList);
        }
    }
}
