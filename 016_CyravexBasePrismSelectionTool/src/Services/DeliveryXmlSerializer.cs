/*
 * Finds one product definition graph in a delivery XML file and turns it into an object graph. The
 * public Deserialize gets a reader from the XmlCache field and scans the context elements for a
 * matching Id and product level. It then hands the graph subtree that follows the match to
 * XGraphXmlSerializer with a factory for that level.
 */
using System.Xml;
using Cyravex.Base.Services;
using Cyravex.XGraph;
using Cyravex.Business.ProductDefinition.Model;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class DeliveryXmlSerializer : IDeliveryXmlSerializer
    {
        public IProductDefinitionGraph Deserialize(string file, string id, ProductLevels productLevel, bool cacheXml = true)
        {
            using var reader = _xmlCache.GetXmlReader(file, cacheXml);
            return Deserialize(reader, id, productLevel);
        }

        private static IProductDefinitionGraph Deserialize(XmlReader xmlReader, string id, ProductLevels productLevel)
        {
            xmlReader.MoveToContent();
            xmlReader.ReadStartElement();

            // Contexts are checked in document order, and the first one whose Id and ProductLevel
            // both match wins; if none match, null is returned.
            while (xmlReader.ReadToFollowing(Xml.Elements.Context))
            {
                if (xmlReader.GetAttribute(Xml.Attributes.Id) != id)
                {
                    continue;
                }
                // The level is compared by enum name, so the attribute must hold the ProductLevels
                // value exactly as ToString prints it.
                if (xmlReader.GetAttribute(Xml.Attributes.ProductLevel) != productLevel.ToString())
                {
                    continue;
                }

                if (xmlReader.ReadToFollowing("graph"))
                {
                    using var subTree = xmlReader.ReadSubtree();
                    return DeserializeGraph(subTree, productLevel);
                }
            }

            return null;
        }

        private static IProductDefinitionGraph DeserializeGraph(XmlReader element, ProductLevels productLevel)
        {
            return (IProductDefinitionGraph) XGraphXmlSerializer.Deserialize(element,
                new ProductDefinitionGraphFactory(productLevel));
        }

        private readonly XmlCache _xmlCache = new XmlCache();

        private struct Xml
        {
            public struct Attributes
            {
                public const string Id = "Id";
                public const string ProductLevel = "ProductLevel";
            }

            public struct Elements
            {
                public const string Context = "context";
            }
        }
    }
}
