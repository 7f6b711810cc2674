/*
 * Master panel for the "FieldPg" selector type, which reuses the base list and command logic and
 * is shown only for two specific device types.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ComponentModel;
using Cyravex.Windows.Prism.Popup;
using Cyravex.SelectionTool.Product.SoftwareConnections.Model;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel.Master
{
    public class FieldPgViewModel : BaseMasterViewModel
    {
        public FieldPgViewModel(IPopupService popupService,
                                ISolutionGraph solutionGraph,
                                IProductService productService,
                                ILocaleAppComponent localeAppComponent,
                                ITextAppComponent textAppComponent,
                                IChangeTrackingService changeTrackingService) :
            base(popupService, "FieldPg", solutionGraph, productService, localeAppComponent, textAppComponent, changeTrackingService)
        {
        }

        public override string AddConnectionTextId
        {
            get { return AddFieldPgConnection; }
        }

        protected override string SoftwareSelectorType
        {
            get { return "FieldPg"; }
        }

        public override bool IsModuleVisible(Identifiable selectedBusinessItem)
        {
            // Anything other than a Device, including null, hides the panel.
            if (!(selectedBusinessItem is Device device)) { return false; }

            // The comparison is ordinal and case-sensitive against exactly these two type ids; any
            // other device hides the panel.
            return device.DeviceTypeId == "STEP7V18" || device.DeviceTypeId == "WinCCV18";
        }
    }
}
