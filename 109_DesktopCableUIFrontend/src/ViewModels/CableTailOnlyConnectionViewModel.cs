/*
 * Connection view model that adds no members of its own to CompleteCableConnectionViewModel. It
 * forwards its six arguments unchanged to the base constructor and passes null for the base's two
 * trailing parameters.
 */
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Desktop.Common.UI.Frontend;
using Desktop.Cable.UI.Backend.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class CableTailOnlyConnectionViewModel : CompleteCableConnectionViewModel
    {
        /// <summary>
        /// The two trailing base arguments are always null here, so any base behaviour reading them
        /// receives null for every instance of this type.
        /// </summary>
        public CableTailOnlyConnectionViewModel(CableConnectionType cableConnectionType,
                                        ICableConnectionController controller,
                                        AxisCableConnectionViewModel.OpenDialogDelegate openConnectionSelectionDialogDelegate,
                                        ISizerGlobalization sizerGlobalization, 
                                        ISizerNavigator sizerNavigator,
                                        IProject project) : base(cableConnectionType, controller,
                                        openConnectionSelectionDialogDelegate, sizerGlobalization, sizerNavigator,
                                        project, null, null)
        {
        }
    }
}
