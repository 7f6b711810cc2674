/*
 * Groups the length-check and signal-check controllers for one cable connection type so the UI can
 * handle them as one signal connection details view. The constructor builds both child controllers
 * from their factories, using the same axis, settings provider and connection type, and the
 * getters then hand out those fixed instances. UpdateContent refreshes the two children in a fixed
 * order, length check first and then signal check.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal
{
    public class SignalConnectionDetailsController : ISignalConnectionDetailsController<SignalConnectionSelection>
    {
        public ISignalConnectionDetailsLengthCheckControllerFactory DetailsLengthCheckControllerFactory { get; }
        public ISignalConnectionDetailsLengthCheckController DetailsLengthCheckController { get; }
        public ISignalConnectionDetailsSignalCheckControllerFactory DetailsSignalCheckControllerFactory { get; }
        public CableConnectionType CableConnectionType { get; }
        public ISignalConnectionDetailsSignalCheckController DetailsSignalCheckController { get; }

        public SignalConnectionDetailsController(
            ISignalConnectionDetailsLengthCheckControllerFactory detailsLengthCheckControllerFactory,
            ISignalConnectionDetailsSignalCheckControllerFactory detailsSignalCheckControllerFactory,
            IReadOnlyAxis axis,
            CableConnectionType cableConnectionType, ISignalConnectionSettingsProvider settingsProvider
            )
        {
            DetailsLengthCheckControllerFactory = detailsLengthCheckControllerFactory;
            DetailsSignalCheckControllerFactory = detailsSignalCheckControllerFactory;
            CableConnectionType = cableConnectionType;

            // Both children are created once, here, and kept for the life of this controller, so
            // changing the axis, settings provider or connection type later needs a new controller
            // from the factory.
            DetailsLengthCheckController = DetailsLengthCheckControllerFactory.Create(axis, settingsProvider, cableConnectionType);
            DetailsSignalCheckController = DetailsSignalCheckControllerFactory.Create(axis, settingsProvider, cableConnectionType);
        }

        public CableConnectionType GetCableConnectionType()
        {
            return CableConnectionType;
        }

        /// <summary>
        /// Returns the signal-specific length check controller through the common interface type
        /// that the interface contract asks for.
        /// </summary>
        public IConnectionDetailsLengthCheckController GetSignalConnectionDetailsLengthCheckController()
        {
            return DetailsLengthCheckController;
        }

        public ISignalConnectionDetailsSignalCheckController GetSignalConnectionDetailsSignalCheckController()
        {
            return DetailsSignalCheckController;
        }

        /// <summary>
        /// Goes through the getters rather than the properties, so an override of either getter
        /// would change which controllers get refreshed.
        /// </summary>
        public void UpdateContent()
        {
            GetSignalConnectionDetailsLengthCheckController().UpdateContent();
            GetSignalConnectionDetailsSignalCheckController().UpdateContent();
        }
    }
}
