/*
 * Three article chooser kinds: central, decentral and decentral outside modules.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels.Popups
{
    public enum ArticleChooserTypes
    {
        CentralModules,
        DecentralModules,
        DecentralOutsideModules
    }
}
