/*
 * Master panel whose module name is "RuntimeSoftwareConnections" while its selector type, and
 * therefore its header text id and selection mode, is "RuntimeSoftware"; list building and
 * commands come from BaseMasterViewModel.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Models;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master
{
    public class RuntimeSoftwareViewModel : BaseMasterViewModel
    {
        public RuntimeSoftwareViewModel(IPopupService popupService, ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, IChangeTrackingService changeTrackingService) : base(popupService, "RuntimeSoftwareConnections", solutionGraph, productService, localeAppComponent, textAppComponent, changeTrackingService)
        {
        }

        public override string AddConnectionTextId { get { return AddRuntimeConnection; } }
        protected override string SoftwareSelectorType { get { return "RuntimeSoftware"; } }

        public override bool IsModuleVisible(Identifiable selectedBusinessItem)
        {
            var device = selectedBusinessItem as Device;
            // Visible only for a Device that SoftwareForHardwareHelper reports as requiring
            // runtime software; any other item, including null, hides the panel.
            return (null != device && SoftwareForHardwareHelper.CheckDeviceRequireRuntimeSoftware(device, this.SolutionGraph, this.ProductService));
        }
    }
}
