using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core
{
    /// <summary>
    /// A class that has all components as properties for easier access.
    /// </summary>
    public class ServiceWrapper : ServiceWrapperBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:TelecontrolConfigurator.Core.ServiceWrapper"/> class.
        /// </summary>
        /// <param name="localeAppComponent">The locale app component.</param>
        /// <param name="globalSolutionGraph">The global <see cref="T:Cyravex.Business.SelectionTool.Model.ISolutionGraph"/>.</param>
        /// <param name="productService">The product service.</param>
        /// <param name="textAppComponent">The text app component.</param>
        /// <param name="popupService">The popup service.</param>
        /// <param name="deviceFactoryService">The device factory service.</param>
        public ServiceWrapper(ILocaleAppComponent localeAppComponent, ISolutionGraph globalSolutionGraph, IProductService productService, ITextAppComponent textAppComponent, IPopupService popupService, IDeviceFactoryService deviceFactoryService)
        {
            // Stores the services in the base class properties so calculators reach them through
            // one object; no argument is checked for null here.
            this.LocaleAppComponent = localeAppComponent;
            this.GlobalSolutionGraph = globalSolutionGraph;
            this.ProductService = productService;
            this.TextAppComponent = textAppComponent;
            this.PopupService = popupService;
            this.DeviceFactoryService = deviceFactoryService;
        }

    }
}
