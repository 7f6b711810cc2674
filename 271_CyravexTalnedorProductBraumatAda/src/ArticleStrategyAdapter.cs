/*
 * Adds a SoftwareDevicePropertiesStrategy to the resolved strategy repository on the first
 * Register call across all adapter instances, since the guard flag is static.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.Braumat.Adapter;

public class ArticleStrategyAdapter
{
    private static bool _alreadyRegistered;
    private readonly IResolver _resolver;

    public ArticleStrategyAdapter(IResolver resolver)
    {
        _resolver = resolver;
    }

    public void Register()
    {
        if(_alreadyRegistered) return;
        _resolver.Resolve<IDevicePropertiesStrategyRepository>().AddStrategy(new SoftwareDevicePropertiesStrategy());
        // Set only after AddStrategy returns, so a throwing call lets a later Register retry.
        _alreadyRegistered = true;
    }
}
