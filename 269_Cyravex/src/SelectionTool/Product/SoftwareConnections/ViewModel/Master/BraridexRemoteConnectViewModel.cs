/*
 * Master panel variant that uses "BraridexRemoteConnect" as both its module name and its selector
 * type, together with the matching add-connection text id; all list building and command handling
 * come unchanged from BaseMasterViewModel.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master
{
    /// <summary>
    /// Panel for remote access connections, using the BraridexRemoteConnect selector type.
    /// </summary>
    internal class BraridexRemoteConnectViewModel : BaseMasterViewModel
    {
        public BraridexRemoteConnectViewModel(IPopupService popupService,
                                            ISolutionGraph solutionGraph, 
                                            IProductService productService, 
                                            ILocaleAppComponent localeAppComponent, 
                                            ITextAppComponent textAppComponent,
                                            IChangeTrackingService changeTrackingService) :
            base(popupService, "BraridexRemoteConnect", solutionGraph, productService, localeAppComponent, textAppComponent, changeTrackingService) { }

        public override string AddConnectionTextId
        {
            get { return AddBraridexRemoteConnection; }
        }

        protected override string SoftwareSelectorType
        {
            get { return "BraridexRemoteConnect"; }
        }

        /// <summary>
        /// Unlike the other variants, this panel is visible for any selection, including null or
        /// items that are not devices.
        /// </summary>
        public override bool IsModuleVisible(Identifiable selectedBusinessItem)
        {
            return true;
        }
    }
}
