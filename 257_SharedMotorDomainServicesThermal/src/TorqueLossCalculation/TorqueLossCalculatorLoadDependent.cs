using System;
using Shared.Motor.DomainServices.ThermalModel.MotorDataStructures;

namespace Shared.Motor.DomainServices.ThermalModel.TorqueLossCalculation
{
    /// <summary>
    /// Combines a constant offset with speed and current terms, each scaled by its own coefficient.
    /// </summary>
    public class TorqueLossCalculatorLoadDependent : ITorqueLossCalculatorLoadDependent
    {
        private readonly PowerLossCoefficientData _powerLossCoefficientData;

        public TorqueLossCalculatorLoadDependent(PowerLossCoefficientData coefficientData)
        {
            if (coefficientData == null)
            {
                throw new ArgumentNullException(nameof(coefficientData));
            }
            _powerLossCoefficientData = coefficientData;
        }

        /// <summary>
        /// Calculates the power loss at a given speed and current
        /// </summary>
        /// <param name="speed">Motor axial speed in 1/s</param>
        /// <param name="current">Stator current</param>
        /// <returns>Power loss in W</returns>
        public double CalculateTorqueLoss(double speed, double current)
        {
            // The speed coefficients are defined against 1/min, so the 1/s input is converted
            // first.
            double speedsInMin = speed * 60.0;

            return _powerLossCoefficientData.ConstantOffset +
                   CalculateLinearQuotient4Speed(speedsInMin) +
                   CalculateQuadraticQuotient4Speed(speedsInMin) +
                   CalculateLinearQuotient4Load(current) +
                   CalculateQuadraticQuotient4Load(current);

        }

        /// <summary>
        /// Calculate linear quotient for torque loss based speed dependency
        /// </summary>
        public double CalculateLinearQuotient4Speed(double speedPerMin)
        {
            // Speed is scaled per thousand 1/min. Example: 3000 1/min gives 3 times the
            // coefficient.
            return (speedPerMin / 1.0E+3) * _powerLossCoefficientData.SpeedLinear;
        }

        /// <summary>
        /// Calculate quadratic quotient for torque loss based speed dependency
        /// </summary>
        public double CalculateQuadraticQuotient4Speed(double speedPerMin)
        {
            // Speed squared is scaled per million. Example: 3000 1/min gives 9 times the
            // coefficient.
            return (speedPerMin * speedPerMin / 1.0E+6) * _powerLossCoefficientData.SpeedQuadratic;
        }

        /// <summary>
        /// Calculate linear quotient for torque loss based load dependency
        /// </summary>
        public double CalculateLinearQuotient4Load(double current)
        {
            return current * _powerLossCoefficientData.LoadLinear;
        }

        /// <summary>
        /// Calculate quadratic quotient for torque loss based load dependency
        /// </summary>
        public double CalculateQuadraticQuotient4Load(double current)
        {
            return current * current * _powerLossCoefficientData.LoadQuadratic;
        }

    }
}
