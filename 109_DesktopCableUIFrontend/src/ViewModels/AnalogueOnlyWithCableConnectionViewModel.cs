/*
 * Passes every constructor argument straight to CompleteCableConnectionViewModel, including an
 * optional popup service and product migrator. It is the only one of these connection view models
 * that lets callers supply those two services.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Shared.Cable.ApplicationServices;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class AnalogueOnlyWithCableConnectionViewModel : CompleteCableConnectionViewModel
    {
        /// <summary>
        /// Both trailing parameters default to null, so a caller that omits them gives the base the
        /// same null values that the sibling subclasses always pass.
        /// </summary>
        public AnalogueOnlyWithCableConnectionViewModel(CableConnectionType cableConnectionType, ICableConnectionController controller, AxisCableConnectionViewModel.OpenDialogDelegate openConnectionSelectionDialogDelegate, ISizerGlobalization sizerGlobalization, ISizerNavigator sizerNavigator, IProject project, ISizerPluginPopUpService popupService = null, IProductMigrator productMigrator = null)
            : base(cableConnectionType, controller, openConnectionSelectionDialogDelegate, sizerGlobalization, sizerNavigator, project, popupService, productMigrator)
        {
        }
    }
}
