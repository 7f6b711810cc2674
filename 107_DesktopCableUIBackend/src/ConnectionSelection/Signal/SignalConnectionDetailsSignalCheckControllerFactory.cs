/*
 * Builds signal-check controllers for signal cable connections, a new one on each call to Create.
 * The services injected at construction are stored once. Each call passes them, together with the
 * axis, settings provider and connection type it is given, into a new
 * SignalConnectionDetailsSignalCheckController. Nothing changes between calls apart from the
 * controllers that are handed out.
 */
using System;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetSignalConnSignalCheckDetails;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal
{
    public class SignalConnectionDetailsSignalCheckControllerFactory : ISignalConnectionDetailsSignalCheckControllerFactory
    {
        public SignalConnectionDetailsSignalCheckControllerFactory(
                ISS_GetSignalConnSignalCheckDetails getSignalConnSignalCheckDetails,
                ISelectedMotorInfoFactory selectedMotorInfoFactory,
                ISelectedConverterInfoFactory selectedConverterInfoFactory,
                IEncoderEvaluationInterfaceProvider encoderEvaluationInterfaceProvider,
                ISizerGlobalization globalization
            )
        {
            // The first three dependencies throw ArgumentNullException right away. The encoder
            // evaluation provider and globalization are stored without a null check, so a null is
            // passed on to every controller as it is.
            GetSignalConnSignalCheckDetails = getSignalConnSignalCheckDetails ?? throw new ArgumentNullException(nameof(getSignalConnSignalCheckDetails));
            SelectedMotorInfoFactory = selectedMotorInfoFactory ?? throw new ArgumentNullException(nameof(selectedMotorInfoFactory));
            SelectedConverterInfoFactory = selectedConverterInfoFactory ?? throw new ArgumentNullException(nameof(selectedConverterInfoFactory));
            EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
            Globalization = globalization;
        }

        /// <summary>
        /// These get-only properties are set only in the constructor, so every controller from this
        /// factory shares the same service instances.
        /// </summary>
        private ISS_GetSignalConnSignalCheckDetails GetSignalConnSignalCheckDetails { get; }
        private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
        private ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }
        private IEncoderEvaluationInterfaceProvider EncoderEvaluationInterfaceProvider { get; }
        private ISizerGlobalization Globalization { get; }

        /// <summary>
        /// The arguments are not checked here and go straight to the controller, and no controller
        /// is cached or reused.
        /// </summary>
        public ISignalConnectionDetailsSignalCheckController Create(IReadOnlyAxis axis, ISignalConnectionSettingsProvider settingsProvider, CableConnectionType connectionType)
        {
            return new SignalConnectionDetailsSignalCheckController(
                            GetSignalConnSignalCheckDetails,
                            SelectedMotorInfoFactory,
                            SelectedConverterInfoFactory,
                            EncoderEvaluationInterfaceProvider,
                            axis,
                            settingsProvider,
                            connectionType,
                            Globalization);
        }
    }
}
