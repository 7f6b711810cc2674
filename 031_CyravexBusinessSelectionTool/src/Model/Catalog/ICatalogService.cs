/*
 * Returns catalog nodes looked up by id, optionally limited by a depth.
 */
namespace Cyravex.Business.SelectionTool.Model.Catalog
{
    public interface ICatalogService
    {
        ICatalogNode GetCatalogFor(string id, int depth);
        ICatalogNode GetCatalogFor(string id);
    }
}
