/*
 * Looks up catalogs, texts and descriptions by identifier and reports whether a topic identifier
 * exists.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sidoor.Data
{
    internal interface IProductData
    {
        ICatalog GetCatalog(string catalogId);
        string GetText(string id);
        string GetDescription(string id);
        bool HasTopic(string id);
    }
}
