using System;
using Shared.Motor.DomainServices.ThermalModel.Compare;

namespace Shared.Motor.DomainServices.ThermalModel.ThermalConductanceCalculation
{
    /// <summary>
    /// Conductance from housing to ambient is surface area times the sum of radiation and
    /// convection coefficients.
    /// </summary>
    public class ThermalConductanceCalculator : IThermalConductanceCalculator
    {
        private readonly double _surfaceHousing;
        private readonly double _surfaceGearbox;
        private readonly double _emissionCoefficientMotor;
        private readonly double _emissionCoefficientGearbox;
        private readonly double _ambientTemp;
        private readonly double _corrAplhaKMotor;
        /// <summary>
        /// Housing temperatures at or above this value are clamped before coefficients are
        /// computed.
        /// </summary>
        private const double BoxTempUpperLimit = 200;
        /// <summary>
        /// Stefan-Boltzmann constant in W/(m^2 K^4).
        /// </summary>
        private const double RhoConstant = 5.67e-8;
        private const double KelvinConstant = 273.15;

        public ThermalConductanceCalculator(
            double surfaceHousing,
            double surfaceGearbox,
            double emissionCoeffMotor,
            double emissionCoeffGearbox,
            double ambientTemp,
            double corrAplhaKMotor)
        {
            // A zero surface is rejected, since it would give zero conductance.
            if (CompareDouble.IsEqual(surfaceHousing, 0))
            {
                throw new ArgumentOutOfRangeException(nameof(surfaceHousing));
            }
            _surfaceHousing = surfaceHousing;

            if (CompareDouble.IsEqual(surfaceGearbox, 0))
            {
                throw new ArgumentOutOfRangeException(nameof(surfaceGearbox));
            }
            _surfaceGearbox = surfaceGearbox;

            _emissionCoefficientMotor = emissionCoeffMotor;
            _emissionCoefficientGearbox = emissionCoeffGearbox;
            _ambientTemp = ambientTemp;
            _corrAplhaKMotor = corrAplhaKMotor;
        }


        /// <summary>
        /// Entire thermal conductance for motor and motor housing at given motor housing temperature
        /// </summary>
        /// <param name="tempHousing">Given motor housing temperature</param>
        /// <returns>Entire thermal conductance for motor and motor housing at given motor housing temperature</returns>
        public double CalculateConductanceHousing(double tempHousing)
        {
            return _surfaceHousing *
                   CalculateTransitionCoefficient(_emissionCoefficientMotor, tempHousing, _ambientTemp, _corrAplhaKMotor);
        }

        /// <summary>
        /// Entire thermal conductance for gearbox and gearbox housing at given gearbox housing temperature
        /// </summary>
        /// <param name="tempGearbox">Given gearbox housing temperature</param>
        /// <returns>Entire thermal conductance for gearbox and gearbox housing at given gearbox housing temperature</returns>
        public double CalculateConductanceGearbox(double tempGearbox)
        {
            // The gearbox uses no convection correction, so the factor is 1.0.
            return _surfaceGearbox * CalculateTransitionCoefficient(_emissionCoefficientGearbox, tempGearbox, _ambientTemp, 1.0);
        }

        /// <summary>
        /// Calculates the transition coefficient for thermal radiation and thermal dissipation
        /// </summary>
        /// <param name="emissionCoeffMotor">The emission coefficient of the motor in Q/m^2</param>
        /// <param name="ambientTemp">Ambient temperature in Celsius</param>
        /// <param name="housingTemp">Temperature of the housing in Celsius</param>
        /// <returns>Transition coefficient for thermal radiation and thermal dissipation in Q/m^2</returns>
        public static double CalculateTransitionCoefficient(double emissionCoeffMotor, double housingTemp,
            double ambientTemp, double corrAlphaK)
        {
            // With equal temperatures the radiation term would divide by zero. Its limit value
            // is returned instead, and convection is zero there.
            if (CompareDouble.IsEqual(housingTemp, ambientTemp))
            {
                return emissionCoeffMotor * RhoConstant * 4.0 * Math.Pow(TransformTempCelsiusToKelvin(ambientTemp), 3.0);
            }

            // Clamping caps the coefficient at its value for 200 degrees Celsius.
            if (CompareDouble.IsGreaterOrEqual(housingTemp, BoxTempUpperLimit))
            {
                housingTemp = BoxTempUpperLimit;
            }

            double alphaS = CalculateAlphaS(emissionCoeffMotor, housingTemp, ambientTemp);
            double alphaK = CalculateAlphaK(housingTemp, ambientTemp, corrAlphaK);

            double sum = alphaS + alphaK;

            return sum;
        }

        public static double TransformTempCelsiusToKelvin(double valCelsius)
        {
            return valCelsius + KelvinConstant;
        }

        public static double CalculateAlphaS(double emissionCoeffMotor, double boxTemp, double ambientTemp)
        {
            // Radiation is linearised per degree of difference. The fourth powers use kelvin,
            // while the divisor uses the Celsius difference, which is the same size in kelvin.
            return emissionCoeffMotor * RhoConstant *
                   (Math.Pow(TransformTempCelsiusToKelvin(boxTemp), 4.0) - Math.Pow(TransformTempCelsiusToKelvin(ambientTemp), 4.0))
                   / (boxTemp - ambientTemp);
        }

        public static double CalculateAlphaK(double boxTemp, double ambientTemp, double corrAlphaK)
        {
            double tempDelta = boxTemp - ambientTemp;

            // Convection grows with the fourth root of the temperature difference. Example: a 16
            // degree difference gives 2.5 * 2 = 5 times the correction. If the housing is below
            // ambient the root of a negative number is NaN.
            return corrAlphaK * 2.5 * Math.Pow(tempDelta, 0.25);
        }
    }
}
