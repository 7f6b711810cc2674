/*
 * Creates signal connection details controllers, so callers only have to supply an axis,
 * connection type and settings provider. The two child factories come in once through the
 * constructor and are passed to every controller it builds.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal
{
    public class SignalConnectionDetailsControllerFactory : ISignalConnectionDetailsControllerFactory
    {
        public ISignalConnectionDetailsLengthCheckControllerFactory DetailsLengthCheckControllerFactory { get; }
        public ISignalConnectionDetailsSignalCheckControllerFactory DetailsSignalCheckControllerFactory { get; }

        public SignalConnectionDetailsControllerFactory(ISignalConnectionDetailsLengthCheckControllerFactory detailsLengthCheckControllerFactory, ISignalConnectionDetailsSignalCheckControllerFactory detailsSignalCheckControllerFactory)
        {
            DetailsLengthCheckControllerFactory = detailsLengthCheckControllerFactory;
            DetailsSignalCheckControllerFactory = detailsSignalCheckControllerFactory;
        }

        /// <summary>
        /// Each call builds a new controller, and with it new length-check and signal-check
        /// children. Note that the argument order here (axis, type, settings) differs from the
        /// controller constructor, which takes the factories first and the settings provider last.
        /// </summary>
        public ISignalConnectionDetailsController<SignalConnectionSelection> Create(IReadOnlyAxis axis, CableConnectionType cableConnectionType, ISignalConnectionSettingsProvider settingsProvider)
        {
            return new SignalConnectionDetailsController(DetailsLengthCheckControllerFactory, DetailsSignalCheckControllerFactory, axis, cableConnectionType, settingsProvider);
        }
    }
}
