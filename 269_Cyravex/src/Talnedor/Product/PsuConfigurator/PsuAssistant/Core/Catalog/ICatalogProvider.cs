/*
 * Has a single job: create and return a CatalogMetaInfos.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.Catalog
{
    internal interface ICatalogProvider
    {
        CatalogMetaInfos CreateCatalogMetaInfos();
    }
}
