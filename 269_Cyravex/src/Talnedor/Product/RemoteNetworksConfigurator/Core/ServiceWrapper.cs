/*
 * Fills the service properties inherited from ServiceWrapperBase with the six services it is
 * given. The configurator's factory, triggered actions and result calculator reach those services
 * through this one object.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.RemoteNetworksConfigurator.Core
{
    public class ServiceWrapper: ServiceWrapperBase
    {
        public ServiceWrapper(ILocaleAppComponent localeAppComponent, ISolutionGraph globalSolutionGraph, IProductService productService, ITextAppComponent textAppComponent, IPopupService popupService, IDeviceFactoryService deviceFactoryService)
        {
            // The class adds nothing beyond this constructor; every assignment sets a property
            // declared on the base class.
            LocaleAppComponent = localeAppComponent;
            GlobalSolutionGraph = globalSolutionGraph;
            ProductService = productService;
            TextAppComponent = textAppComponent;
            PopupService = popupService;
            DeviceFactoryService = deviceFactoryService;

        }
    }
} 
