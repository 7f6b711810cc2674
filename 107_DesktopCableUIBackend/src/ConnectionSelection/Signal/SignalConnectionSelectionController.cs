/*
 * Coordinates the signal connection selection for one axis and connection type. It does this
 * through two child controllers, a pre-selection controller and a cable controller, which the
 * constructor builds once from injected factories. Both children get the same axis, connection
 * type and settings provider that this controller keeps, so all three share one provider instance.
 * The current selection is read from that provider on every request. UpdateContent refreshes both
 * children in a fixed order.
 */
using System;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal
{
    // ReSharper disable once UnusedMember.Global
    /// <summary>
    /// Controller to handle the signal connection selection requirements
    /// </summary>
    public class SignalConnectionSelectionController : ISignalConnectionSelectionController<SignalConnectionSelection>
    {
        /// <summary>
        /// This is set once in the constructor and passed to both child factories.
        /// GetCableConnectionType returns it, so it always matches the value the children were
        /// created with.
        /// </summary>
        private CableConnectionType CableConnectionType { get;  }

        /// <param name="signalConnectionSelectionPreSelectionControllerFactory">Instance of <see cref="ISignalConnectionSelectionPreSelectionControllerFactory"/>.</param>
        /// <param name="signalConnectionSelectionCableControllerFactory">Instance of <see cref="ISignalConnectionSelectionCableControllerFactory"/>.</param>
        /// <param name="axis">Instance of <see cref="IReadOnlyAxis"/>.</param>
        /// <param name="cableConnectionType">Instance of <see cref="CableConnectionType"/>.</param>
        /// <param name="settingsProvider">Instance of <see cref="ISignalConnectionSettingsProvider"/>.</param>
        /// <param name="globalization">Instance of <see cref="ISizerGlobalization"/></param>
        public SignalConnectionSelectionController(ISignalConnectionSelectionPreSelectionControllerFactory signalConnectionSelectionPreSelectionControllerFactory,
                                                      ISignalConnectionSelectionCableControllerFactory signalConnectionSelectionCableControllerFactory,
                                                      IReadOnlyAxis axis,
                                                      CableConnectionType cableConnectionType,
                                                      ISignalConnectionSettingsProvider settingsProvider,
                                                      ISizerGlobalization globalization)
        {
            // These checks run before any property is assigned or any child is created. A null
            // factory, axis, settings provider or globalization throws ArgumentNullException, and
            // no partly built controller results.
            ArgumentNullException.ThrowIfNull(signalConnectionSelectionPreSelectionControllerFactory);
            ArgumentNullException.ThrowIfNull(signalConnectionSelectionCableControllerFactory);
            ArgumentNullException.ThrowIfNull(axis);
            ArgumentNullException.ThrowIfNull(settingsProvider);
            ArgumentNullException.ThrowIfNull(globalization);

            CableConnectionType = cableConnectionType;
            SettingsProvider = settingsProvider;

            // Each factory is called exactly once per controller. Both receive the same provider
            // instance that is stored in SettingsProvider, so the children and this controller
            // work against one shared provider.
            SignalConnectionSelectionPreSelectionController =
                signalConnectionSelectionPreSelectionControllerFactory.Create(axis, CableConnectionType, settingsProvider);
            SignalConnectionSelectionCableController =
                signalConnectionSelectionCableControllerFactory.Create(axis, CableConnectionType, settingsProvider);
        }

        /// <inheritdoc/>
        public ISignalConnectionSelectionPreSelectionController SignalConnectionSelectionPreSelectionController { get; }

        /// <inheritdoc/>
        public ISignalConnectionSelectionCableController SignalConnectionSelectionCableController { get; }

        /// <inheritdoc />
        public ISignalConnectionSettingsProvider SettingsProvider { get; }

        /// <inheritdoc />
        public SignalConnectionSelection GetActualConnectionSelection()
        {
            // Nothing is cached here: every call asks the provider again, so the result reflects
            // the provider's state at the time of the call.
            return SettingsProvider.GetActualSignalConnectionSelection();
        }

        /// <inheritdoc/>
        public ISignalConnectionSelectionPreSelectionController GetSignalConnectionSelectionPreSelectionController()
        {
            // Returns the instance created in the constructor, the same object exposed by the
            // property; repeated calls never create a new controller.
            return SignalConnectionSelectionPreSelectionController;
        }

        /// <inheritdoc/>
        public ISignalConnectionSelectionCableController GetSignalConnectionSelectionCableController()
        {
            return SignalConnectionSelectionCableController;
        }

        /// <inheritdoc/>
        public CableConnectionType GetCableConnectionType()
        {
            return CableConnectionType;
        }

        /// <inheritdoc />
        public void UpdateContent()
        {
            // The pre-selection controller is refreshed before the cable controller. If its
            // UpdateContent throws, the cable controller is not updated.
            SignalConnectionSelectionPreSelectionController.UpdateContent();
            SignalConnectionSelectionCableController.UpdateContent();
        }
    }
}
