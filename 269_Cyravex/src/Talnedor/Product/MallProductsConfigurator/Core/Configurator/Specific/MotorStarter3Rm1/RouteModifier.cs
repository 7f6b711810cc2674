/*
 * Fills the "{route}" placeholder in configurator HTML with one of two addresses, chosen by the
 * 3RM1 API feature-flag mode.
 */
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.HtmlModification;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Specific.MotorStarter3Rm1;

internal class RouteModifier : IHtmlModifier
{
    private readonly IFeatureService _featureService;

    public RouteModifier(IFeatureService featureService)
    {
        _featureService = featureService;
    }

    public string Modify(string html)
    {
        // Every "{route}" occurrence gets the first address only when the mode equals EnabledMode.
        // Any other mode gets the second address.
        return html.Replace("{route}",
            _featureService.GetMode(Feature.New3RM1ApiFeature.Instance) ==
            Feature.New3RM1ApiFeature.EnabledMode
                ? "https://configurator.example/rm3/configuratordev"
                : "https://configurator.example/rm3/configurator");
    }
}
