using Siemens.Sizer.Desktop.Cable.UI.Backend.Interfaces;
using Siemens.Sizer.Desktop.Common.Infrastructure.Globalization;
using Siemens.Sizer.Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Siemens.Sizer.Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Siemens.Sizer.Desktop.Common.UI.Frontend;
using Siemens.Sizer.Shared.Cable.ApplicationServices;
using Siemens.Sizer.Shared.Cable.DomainModel;
using Siemens.Sizer.Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    /// <summary>
    /// Screen model for an analogue-only connection with a cable; unlike the other two, it can
    /// forward a pop-up service and product migrator.
    /// </summary>
    public class AnalogueOnlyWithCableConnectionViewModel : CompleteCableConnectionViewModel
    {
        /// <summary>
        /// Both optional arguments default to null, so callers that omit them get the same base
        /// setup as the other two screens.
        /// </summary>
        public AnalogueOnlyWithCableConnectionViewModel(CableConnectionType cableConnectionType, ICableConnectionController controller, AxisCableConnectionViewModel.OpenDialogDelegate openConnectionSelectionDialogDelegate, ISizerGlobalization sizerGlobalization, ISizerNavigator sizerNavigator, IProject project, ISizerPluginPopUpService popupService = null, IProductMigrator productMigrator = null)
            : base(cableConnectionType, controller, openConnectionSelectionDialogDelegate, sizerGlobalization, sizerNavigator, project, popupService, productMigrator)
        {
        }
    }
}
