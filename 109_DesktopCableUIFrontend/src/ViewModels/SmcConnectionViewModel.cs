/*
 * A distinct type for one kind of cable connection with no behaviour of its own; everything comes
 * from CompleteCableConnectionViewModel.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.UI.Backend.Controller.MigrateProducts;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;

using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

using static Desktop.Cable.UI.Frontend.ViewModels.AxisCableConnectionViewModel;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class SmcConnectionViewModel : CompleteCableConnectionViewModel
    {
        /// <summary>
        /// Unlike its siblings it also takes a pop-up service and a product migrator. Both default
        /// to null and are passed to the base unchanged, so callers may leave them out.
        /// </summary>
        public SmcConnectionViewModel(CableConnectionType cableConnectionType,
            ICableConnectionController controller,
            OpenDialogDelegate openConnectionSelectionDialogDelegate,
            ISizerGlobalization sizerGlobalization,
            ISizerNavigator sizerNavigator,
            IProject project, ISizerPluginPopUpService popupService = null, IProductMigrator productMigrator = null)
            : base(cableConnectionType, controller, openConnectionSelectionDialogDelegate,
                sizerGlobalization, sizerNavigator, project, popupService, productMigrator)
        {
        }
    }
}
