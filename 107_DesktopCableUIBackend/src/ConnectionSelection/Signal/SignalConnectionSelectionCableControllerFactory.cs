/*
 * Creates signal cable controllers, one per axis and connection type. The constructor keeps the
 * signal cable lookup, the image id lookup and the globalization service. Each Create call gives
 * those same service instances, with the axis, connection type and settings provider passed to
 * that call, to a new SignalConnectionSelectionCableController. All controllers built by one
 * factory therefore share its services.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetSignalCables;
using Shared.Cable.DomainModel;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal
{
    /// <summary>
    /// Factory to create SignalConnectionSelectionCableController
    /// </summary>
    public class SignalConnectionSelectionCableControllerFactory : ISignalConnectionSelectionCableControllerFactory
    {
        private ISS_GetImageId GetImageId { get; }

        private ISS_GetSignalCables GetSignalCables { get; }

        /// <inheritdoc />
        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Initialize a new instance of SignalConnectionSelectionCableControllerFactory
        /// </summary>
        public SignalConnectionSelectionCableControllerFactory(ISS_GetSignalCables getSignalCables, ISS_GetImageId getImageId, ISizerGlobalization globalization)
        {
            // These are stored without null checks, and each controller built by Create receives
            // exactly these instances.
            GetSignalCables = getSignalCables;
            GetImageId = getImageId;
            Globalization = globalization;
        }

        /// <summary>
        /// Create a SignalConnectionSelectionCableController
        /// </summary>
        public ISignalConnectionSelectionCableController Create(IReadOnlyAxis axis, CableConnectionType cableConnectionType, ISignalConnectionSettingsProvider signalConnectionSettingsProvider)
        {
            // The arguments are reordered for the controller's constructor: the services first,
            // then the settings provider, the connection type and the axis. Each call returns a
            // new controller rather than a cached one.
            return new SignalConnectionSelectionCableController(GetSignalCables, GetImageId, signalConnectionSettingsProvider, cableConnectionType, axis, Globalization);
        }
    }
}
