/*
 * Configures the software-connections master view for automation software. It passes a fixed
 * module key to the base view model, supplies the add-connection text id and the selector type,
 * and shows the module only for devices that the product service reports as configurable IPC
 * device types.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master
{
    public class AutomationSoftwareViewModel : BaseMasterViewModel
    {
        public AutomationSoftwareViewModel(IPopupService popupService, ISolutionGraph solutionGraph,
            IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IChangeTrackingService changeTrackingService)
            : base(popupService, "AutomationSoftwareConnections", solutionGraph, productService, localeAppComponent, textAppComponent, changeTrackingService)
        {
        }

        public override string AddConnectionTextId => AddAutomationConnection;

        protected override string SoftwareSelectorType => "AutomationSoftware";

        public override bool IsModuleVisible(Identifiable selectedBusinessItem)
        {
            // Any selection that is not a Device, including null, hides the module.
            if (!(selectedBusinessItem is Device device))
            {
                return false;
            }
            
            return ProductService.IsConfigurableIpcDeviceType(device.DeviceTypeId);
        }
    }
}
