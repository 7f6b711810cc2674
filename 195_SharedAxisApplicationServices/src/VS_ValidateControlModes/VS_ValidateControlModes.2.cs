using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Converter;
using Shared.Common.DomainModel.Commons.Converter.LineSide;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Mechanical;
using Shared.Common.DomainModel.Commons.Motor;
using Shared.Common.ExceptionHandling.Commons;
using Shared.Controller.DomainModel.Commons;
using Shared.Converter.DomainModel.Enums;
using Shared.Converter.DomainModel.Mapper;
using Shared.Converter.DomainServices.Interfaces;
using Shared.Converter.DomainServices.Interfaces.BrakingResistor;
using Shared.Motor.DomainModel.Commons;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Significance.DomainModel.Commons;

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
