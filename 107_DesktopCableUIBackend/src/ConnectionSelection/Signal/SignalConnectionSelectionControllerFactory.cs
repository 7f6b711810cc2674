/*
 * Builds the top-level signal connection selection controller for a given axis, connection type
 * and settings provider. The constructor only stores six injected dependencies. Create passes the
 * two child factories and Globalization to a new SignalConnectionSelectionController, whose
 * constructor then calls each child factory once. One Create call therefore yields one controller
 * with its own pre-selection and cable controllers. The child factories and the globalization
 * instance are shared by every controller this factory builds.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal
{
    /// <summary>
    /// Factory to create a SignalConnectionSelectionController
    /// </summary>
    public class SignalConnectionSelectionControllerFactory : ISignalConnectionSelectionControllerFactory
    {
        /// <inheritdoc />
        public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }

        /// <inheritdoc />
        public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }

        /// <inheritdoc />
        public ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }

        /// <summary>
        /// An instance of <see cref="ISignalConnectionSelectionPreSelectionControllerFactory"/>
        /// </summary>
        public ISignalConnectionSelectionPreSelectionControllerFactory SignalConnectionSelectionPreSelectionControllerFactory { get; }

        /// <summary>
        /// An instance of <see cref="ISignalConnectionSelectionCableControllerFactory"/>
        /// </summary>
        public ISignalConnectionSelectionCableControllerFactory SignalConnectionSelectionCableControllerFactory { get; }

        /// <inheritdoc />
        public ISizerGlobalization Globalization { get; }

        /// <param name="selectedMotorInfoFactory">An instance of <see cref="ISelectedMotorInfoFactory"/>.</param>
        /// <param name="selectedConverterInfoFactory">An instance of <see cref="ISelectedConverterInfoFactory"/>.</param>
        /// <param name="selectedConverterInfoFactory4DriveSystem">An instance of <see cref="ISelectedConverterInfoFactory4DriveSystem"/>.</param>
        /// <param name="signalConnectionSelectionPreSelectionControllerFactory">An instance of <see cref="ISignalConnectionSelectionPreSelectionControllerFactory"/>.</param>
        /// <param name="signalConnectionSelectionCableControllerFactory">An instance of <see cref="ISignalConnectionSelectionCableControllerFactory"/>.</param>
        /// <param name="globalization">An instance of <see cref="ISizerGlobalization"/>.</param>
        public SignalConnectionSelectionControllerFactory(ISelectedMotorInfoFactory selectedMotorInfoFactory,
                                                          ISelectedConverterInfoFactory selectedConverterInfoFactory,
                                                          ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
                                                          ISignalConnectionSelectionPreSelectionControllerFactory signalConnectionSelectionPreSelectionControllerFactory,
                                                          ISignalConnectionSelectionCableControllerFactory signalConnectionSelectionCableControllerFactory,
                                                          ISizerGlobalization globalization)
        {
            // No null checks happen here, so a null dependency is stored as given and only shows
            // up later. For example, a null child factory or a null globalization passes this
            // constructor but causes an ArgumentNullException inside the controller constructor on
            // the first Create call.
            SelectedMotorInfoFactory = selectedMotorInfoFactory;
            SelectedConverterInfoFactory = selectedConverterInfoFactory;
            SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
            // Create forwards these two factories. The controller calls their Create methods with
            // the axis, connection type and provider that were given to this factory's Create.
            SignalConnectionSelectionPreSelectionControllerFactory = signalConnectionSelectionPreSelectionControllerFactory;
            SignalConnectionSelectionCableControllerFactory = signalConnectionSelectionCableControllerFactory;
            // This is exposed through the Globalization property and also forwarded to every
            // controller that Create builds.
            Globalization = globalization;
        }

        /// <summary>
        /// Create an <see cref="ISignalConnectionSelectionController{SignalConnectionSelection}"/>
        /// </summary>
        public ISignalConnectionSelectionController<SignalConnectionSelection> Create(IReadOnlyAxis axis, CableConnectionType cableConnectionType, ISignalConnectionSettingsProvider signalConnectionSettingsProvider)
        {
            // Every call builds a new controller, and nothing is cached per axis. A null axis or
            // settings provider is rejected by the controller constructor with an
            // ArgumentNullException, which surfaces from this call.
            return new SignalConnectionSelectionController(SignalConnectionSelectionPreSelectionControllerFactory, SignalConnectionSelectionCableControllerFactory,
                                                              axis, cableConnectionType, signalConnectionSettingsProvider, Globalization);
        }
    }
}
