/*
 * Checks whether the encoder's connection data supports the chosen safety sensing mode. The check
 * returns Irrelevant when sensing is None or WithoutEncoder, when the signal-connection feature is
 * inactive, or when the signal type does not map to a real motor encoder. For single and double
 * encoder systems, it returns Error when the matching usability flag in the connection data is
 * false. In every other case it returns Ok.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.DomainServices.MotorCalculations;

namespace Shared.Motor.DomainServices.AlienMotor
{
    public class AlienEncoderSafetyChecks : IMotorEncoderSafetyChecks
    {
        private SafetyActualValueSensing SafetyActualValueSensing { get; }
        public bool IsSignalConnectionFeatureActive { get; }
        public AlienMotorConnectionData ConnectionData { get; }

        public AlienEncoderSafetyChecks(
            SafetyActualValueSensing safetyActualValueSensing,
            bool isSignalConnectionFeatureActive,
            AlienMotorConnectionData connectionData)
        {
            SafetyActualValueSensing = safetyActualValueSensing;
            IsSignalConnectionFeatureActive = isSignalConnectionFeatureActive;
            ConnectionData = connectionData;
        }

        /// <summary>
        /// The guards run in order, and each one returns Irrelevant before any usability flag is
        /// read. For example, DoubleEncoderSystem with an active signal connection and a real
        /// encoder, but with UsableForDualEncoderSafety false, gives Error. The same setup with the
        /// flag true gives Ok.
        /// </summary>
        public ValidationResult CheckMotorEncoder4Safety()
        {
            if (SafetyActualValueSensing == SafetyActualValueSensing.WithoutEncoder)
            {
                return ValidationResult.Irrelevant;
            }
            if (SafetyActualValueSensing == SafetyActualValueSensing.None)
            {
                return ValidationResult.Irrelevant;
            }
            if (!IsSignalConnectionFeatureActive)
            {
                return ValidationResult.Irrelevant;
            }
            // The signal type is first converted to an encoder type, and only real motor encoders
            // are checked further.
            if (!SignalTypeExtension.ToEncoderType(ConnectionData.SignalType).IsRealMotorEncoder())
            {
                return ValidationResult.Irrelevant;
            }
            if (SafetyActualValueSensing == SafetyActualValueSensing.SingleEncoderSystem)
            {
                if (!ConnectionData.UsableAsSingleSafetyEncoder)
                {
                    return ValidationResult.Error;
                }
                return ValidationResult.Ok;
            }
            if (SafetyActualValueSensing == SafetyActualValueSensing.DoubleEncoderSystem)
            {
                if (!ConnectionData.UsableForDualEncoderSafety)
                {
                    return ValidationResult.Error;
                }
                return ValidationResult.Ok;
            }
            // A sensing value that passes the guards but is neither single nor double encoder is
            // treated as Ok, not as an error.
            return ValidationResult.Ok;
        }
    }
}
