// TstServiceWrapper: the selection options' services taken from the program's container (missing from the first commit;
// the shell registers it as ITstServiceWrapper, the modular-device configurator creates it over the service locator).
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Base.SelectionEngine;

public class TstServiceWrapper : TstWebServiceWrapper
{
    public TstServiceWrapper(IServiceLocator serviceLocator)
        : base(serviceLocator.GetInstance<ISolutionGraph>(), serviceLocator.GetInstance<IProductService>(),
            serviceLocator.GetInstance<ICommercialService>(), serviceLocator.GetInstance<ITextProvider<string>>(),
            serviceLocator.GetInstance<ILocaleAppComponent>(), serviceLocator.GetInstance<IAccessoryTypeService>(),
            serviceLocator.GetInstance<IConfigurationWizardService>())
    {
    }
}
