// The program's external-configurator service (missing from the tree; the shell registers it for
// IExternalConfiguratorService): ExternalConfiguratorService with the default connection of the configurator pages.
using Cyravex.Base.Locale;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    public class DesktopExternalConfiguratorService : ExternalConfiguratorService
    {
        public DesktopExternalConfiguratorService(ICommercialService commercialService, ILocaleAppComponent localeAppComponent, IFeatureService featureService)
            : base(commercialService, localeAppComponent, featureService)
        {
        }
    }
}
