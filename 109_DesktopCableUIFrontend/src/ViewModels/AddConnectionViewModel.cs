/*
 * Adds no behaviour of its own; it is a distinct view-model type that forwards its constructor
 * arguments unchanged to CompleteCableConnectionViewModel.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class AddConnectionViewModel : CompleteCableConnectionViewModel
    {
        /// <summary>
        /// Passes null for the base constructor's last two arguments, the popup-service and
        /// product-migrator slots, so this type cannot supply either service.
        /// </summary>
        public AddConnectionViewModel(CableConnectionType cableConnectionType, ICableConnectionController controller, AxisCableConnectionViewModel.OpenDialogDelegate openConnectionSelectionDialogDelegate, ISizerGlobalization sizerGlobalization, ISizerNavigator sizerNavigator, IProject project)
            : base(cableConnectionType, controller, openConnectionSelectionDialogDelegate, sizerGlobalization, sizerNavigator, project, null, null)
        {
        }
    }
}
