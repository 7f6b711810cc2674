/*
 * Loads XML files into XElement trees, optionally keeping each parsed file in a thread-safe cache
 * keyed by path, and hands out readers over them.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Cyravex.Base.Services
{
    public class XmlCache
    {
        public XmlReader GetXmlReader(string fullPath, bool cacheXml = true)
        {
            var element = cacheXml ?
                ReadXmlFromCache(fullPath) :
                ReadXmlWithoutCache(fullPath);
            return element.CreateReader();
        }

        private readonly ConcurrentDictionary<string, XElement> _xmlCache = new ConcurrentDictionary<string, XElement>();

        public XElement ReadXmlFromCache(string fullPath)
        {
            // Cached entries are never removed or refreshed, so later changes to a file are not
            // seen for that path.
            return _xmlCache.GetOrAdd(fullPath, ReadXmlWithoutCache);
        }

        public static XElement ReadXmlWithoutCache(string fullPath)
        {
            return ReadXml(fullPath);
        }

        private static XElement ReadXml(string fullPath)
        {
            // A missing file throws FileNotFoundException with the path as message, and nothing is
            // cached.
            if (!File.Exists(fullPath)) throw new FileNotFoundException(fullPath);

            using (var xmlReader = new XmlTextReader(fullPath) { XmlResolver = null })
                return XElement.Load(xmlReader);
        }
    }
}
