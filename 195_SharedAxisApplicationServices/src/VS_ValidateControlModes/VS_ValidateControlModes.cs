using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Axis.ApplicationServices.VS_ValidateControlModes
{
    /// <summary>
    /// This service job validates the control modes for all the components of the axis. consists of:
    /// - the motor
    /// - the converter
    /// - the control unit
    /// </summary>
    public class VS_ValidateControlModes : ServiceBase<ValidateControlModesInput, ValidateControlModesResult>, IVS_ValidateControlModes
    {
        /// <summary>
        /// The maximum size of the request table.
        /// </summary>
        private const int MaxRequestTableSize = 25;

        /// <summary>
        /// Initializes a new instance of the <see cref="Shared.Axis.ApplicationServices.VS_ValidateControlModes.VS_ValidateControlModes" /> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The service infrastructure instance that provides generic functions needed by this service.</param>
        public VS_ValidateControlModes(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        {
        }

        /// <summary>
        /// Checks the selected control mode against each component that is present and gives the modes all of them
        /// support. A missing provider (no motor, converter or control unit yet) raises no error. In an extra-low-voltage
        /// supply system the drive carries its own control, so no control unit is checked.
        /// </summary>
        protected override ValidateControlModesResult JobFunction(ValidateControlModesInput input, CancelableProgress<int>? progress, CancellationToken cancelToken)
        {
            IEnumerable<ControlMode> supported = Enum.GetValues<ControlMode>();
            bool motorError = false, converterError = false, controlUnitError = false;

            if (input.MotorControlModeProvider != null)
            {
                var modes = input.MotorControlModeProvider.GetSupportedControlModes().ToArray();
                motorError = ValidateMotorControlMode(input.SelectedControlMode, modes);
                supported = supported.Intersect(modes);
            }

            cancelToken.ThrowIfCancellationRequested();
            if (input.ConverterControlModeProvider != null)
            {
                var modes = input.ConverterControlModeProvider.GetSupportedControlModes().ToArray();
                converterError = ValidateConverterControlMode(input.SelectedControlMode, modes);
                supported = supported.Intersect(modes);
            }

            if (!input.IsExtraLowVoltageSupplySystem && input.ControlUnitControlModeProvider != null)
            {
                var modes = input.ControlUnitControlModeProvider.GetSupportedControlModes().ToArray();
                controlUnitError = ValidateControlUnitControlMode(input.SelectedControlMode, modes);
                supported = supported.Intersect(modes);
            }

            return new ValidateControlModesResult(new ControlModeValidationInfo(motorError, converterError, controlUnitError, supported.ToArray()));
        }

        /// <summary>
        /// Validates the motor control mode.
        /// </summary>
        /// <param name="selectedControlMode">The selected control mode.</param>
        /// <param name="motorControlModes">The motor control modes.</param>
        /// <returns>
        ///  true or false.
        /// </returns>
        private bool ValidateMotorControlMode(ControlMode selectedControlMode, IEnumerable<ControlMode> motorControlModes)
        {
            // The result is inverted: true means the selected mode is not in the motor's list, so
            // true flags a mismatch rather than a pass. An empty list therefore always yields
            // true.
            var contains = motorControlModes.Contains(selectedControlMode);
            // Callers must read true as "not supported by the motor"; swapping the sense here
            // would flip every motor check that uses this method.
            return !contains;
        }

        /// <summary>
        /// Validates the converter control mode.
        /// </summary>
        /// <param name="selectedControlMode">The selected control mode.</param>
        /// <param name="converterControlModes">The converter control modes.</param>
        /// <returns>
        ///  true or false.
        /// </returns>
        private bool ValidateConverterControlMode(ControlMode selectedControlMode, IEnumerable<ControlMode> converterControlModes)
        {
            // As with the motor check, true means the converter does not offer the selected mode,
            // and an empty converter list always yields true.
            var contains = converterControlModes.Contains(selectedControlMode);
            // Keep this sense the same as the motor and control unit checks so their results can
            // be combined the same way.
            return !contains;
        }

        /// <summary>
        /// Validates the controlunit control mode.
        /// </summary>
        /// <param name="selectedControlMode">The selected control mode.</param>
        /// <param name="controlUnitControlModes">The controlunit control modes.</param>
        /// <returns>
        ///  true or false.
        /// </returns>
        private bool ValidateControlUnitControlMode(ControlMode selectedControlMode, IEnumerable<ControlMode> controlUnitControlModes)
        {
            // True means the control unit lacks the selected mode; Contains uses the enum's value
            // equality, so only an exact mode match counts.
            var contains = controlUnitControlModes.Contains(selectedControlMode);
            // A null list would throw from Contains, so callers must pass an empty sequence when
            // no modes are known.
            return !contains;
        }
    }
}
