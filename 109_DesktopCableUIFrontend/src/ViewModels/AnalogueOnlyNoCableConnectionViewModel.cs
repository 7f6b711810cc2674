/*
 * Adds no members to CompleteCableConnectionViewModel; it only forwards construction, so its
 * behaviour matches the base class apart from its own type identity.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class AnalogueOnlyNoCableConnectionViewModel : CompleteCableConnectionViewModel
    {
        /// <summary>
        /// Hard-codes null for the base constructor's popup-service and product-migrator arguments,
        /// so callers have no way to pass those services in through this subclass.
        /// </summary>
        public AnalogueOnlyNoCableConnectionViewModel(CableConnectionType cableConnectionType, ICableConnectionController controller, AxisCableConnectionViewModel.OpenDialogDelegate openConnectionSelectionDialogDelegate, ISizerGlobalization sizerGlobalization, ISizerNavigator sizerNavigator, IProject project)
            : base(cableConnectionType, controller, openConnectionSelectionDialogDelegate, sizerGlobalization, sizerNavigator, project, null, null)
        {
        }
    }
}
