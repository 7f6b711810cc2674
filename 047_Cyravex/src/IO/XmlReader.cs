/*
 * Loads an XML file once and selects elements along a path of names below its root.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.IO
{
    public class XmlReader
    {
        public XElement Root { get; }

        public XmlReader(string filePath)
        {
            this.Root = XElement.Load(filePath);
        }

        /// <summary>
        /// For ('a','b') it returns every 'b' under the first 'a', and a single name returns all
        /// children of its first match. A name that finds nothing yields an empty sequence, and the
        /// result is evaluated lazily.
        /// </summary>
        public IEnumerable<XElement> SelectAllFrom(params string[] nodeNames)
        {
            if (!nodeNames.Any())
            {
                return Enumerable.Empty<XElement>();
            }

            string nodeName = nodeNames.First();
            var topLevelChild = this.Root.Elements(nodeName).FirstOrDefault();

            var descendants = topLevelChild?.Elements() ?? Enumerable.Empty<XElement>();

            for (int i = 1; i < nodeNames.Length; i++)
            {
                // we cannot select more elements without the selection between
                if (topLevelChild == null)
                {
                    break;
                }

                nodeName = nodeNames[i];

                descendants = topLevelChild.Elements(nodeName).Select(item => item);
                // Descends into the first match only, so later names never look under sibling
                // matches.
                topLevelChild = topLevelChild.Elements().FirstOrDefault(child => child.Name == nodeName);
            }

            return descendants;
        }
    }
}
