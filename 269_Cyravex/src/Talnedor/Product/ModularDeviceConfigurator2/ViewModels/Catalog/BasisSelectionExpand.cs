/*
 * Two expansion choices; SelectFirstArticle, declared first, is the default value.
 */
namespace Cyravex.Talnedor.Product.ModularDeviceConfigurator2.ViewModels.Catalog
{
    public enum BasisSelectionExpand
    {
        SelectFirstArticle,
        ExpandFirstFolders
    }
}
