/*
 * Turns the energy transformer page choices into article numbers with quantities: the chosen base
 * unit once, and the chosen transformer when it is enabled. The transformer's own connection type,
 * read from the product service, is compared with the page's connection type to set its quantity.
 * Because the method is an iterator, nothing runs until the result is enumerated.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core.ArticleActions;

internal class EnergyTransformerArticleAction : IArticleAction
{
    public IEnumerable<Tuple<string, int>> GetArticles(IGraph model)
    {
        var baseUnitOption = StructureHelper.GetStringOnPage(model, "Page", "BaseUnit");
        var energyTransformerEnableOption = StructureHelper.GetStringOnPage(model, "Page", "EnergyTransformerEnable");
        var energyTransformerMlfbOption = StructureHelper.GetStringOnPage(model, "Page", "EnergyTransformerMlfb");

        if (baseUnitOption.HasValue)
        {
            yield return new Tuple<string, int>(baseUnitOption.Value, 1);
        }

        if (energyTransformerEnableOption.HasValue && energyTransformerEnableOption.Value == "EnergyTransformerSelector.EnergyTransformerEnable.Yes" && energyTransformerMlfbOption.HasValue)
        {
            var articleMlfb = energyTransformerMlfbOption.Value;
            var articleCount = 1;

            var connectionType = MapConnectionType(
                ServiceLocator.Current.GetInstance<IProductService>(),
                articleMlfb);
            var connectionTypeOption = StructureHelper.GetStringOnPage(model, "Page", "ConnectionType");

            // Example: a page set to three-phase with a one-phase transformer article yields that
            // article with count 3. Every other combination, including a null mapped type, keeps
            // count 1.
            if (connectionTypeOption.Value == "EnergyTransformerSelector.ConnectionType.ThreePhase" && connectionType == "EnergyTransformerSelector.ConnectionType.OnePhase")
            {
                articleCount = 3;
            }

            yield return new Tuple<string, int>(articleMlfb, articleCount);
        }
    }

    private static string MapConnectionType(IProductService productService, string mlfb)
    {
        var connectionTypeValue = productService.GetPropertyValueById(mlfb, "EnergyTransformerConnectionType");

        // A missing property maps to null, which matches neither selector value, so the count
        // stays 1.
        if (connectionTypeValue.IsNull)
        {
            return null;
        }

        switch (connectionTypeValue.AsString())
        {
            case "OnePhase":
                return "EnergyTransformerSelector.ConnectionType.OnePhase";
            case "ThreePhase":
                return "EnergyTransformerSelector.ConnectionType.ThreePhase";
            default:
                // Any stored value other than OnePhase or ThreePhase throws instead of being
                // passed through.
                throw new UserSelectorAccessoryChooserException("unknown connectionType");
        }
    }
}
