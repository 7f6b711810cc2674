/*
 * Names one kind of cable connection and adds nothing; all behaviour lives in
 * CompleteCableConnectionViewModel, and the type alone distinguishes it from siblings on that
 * base.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.UI.Frontend;

using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

using static Desktop.Cable.UI.Frontend.ViewModels.AxisCableConnectionViewModel;

namespace Desktop.Cable.UI.Frontend.ViewModels
{
    public class Sme12XTemperatureConnectionViewModel : CompleteCableConnectionViewModel
    {
        /// <summary>
        /// Forwards every argument unchanged through the six-argument base form, so no pop-up
        /// service or product migrator reaches the base.
        /// </summary>
        public Sme12XTemperatureConnectionViewModel(CableConnectionType cableConnectionType,
            ICableConnectionController controller,
            OpenDialogDelegate openConnectionSelectionDialogDelegate,
            ISizerGlobalization sizerGlobalization, ISizerNavigator sizerNavigator, IProject project)
            : base(cableConnectionType, controller, openConnectionSelectionDialogDelegate, sizerGlobalization,
                sizerNavigator, project)
        {
        }
    }
}
