/*
 * Builds a product definition graph from a file, an id and a level; cacheXml defaults to true.
 */
using Cyravex.Business;
using Cyravex.Business.ProductDefinition.Model;

namespace Cyravex.Base.Services;

public interface IDeliveryXmlSerializer
{
    IProductDefinitionGraph Deserialize(string file, string id, ProductLevels productLevel, bool cacheXml = true);
}
