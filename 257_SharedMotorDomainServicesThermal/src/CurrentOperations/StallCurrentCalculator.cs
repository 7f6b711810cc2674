/*
 * Finds the stall current by running the thermal model repeatedly with zero motor losses, feeding
 * each run's stator and gearbox temperatures back in as the next housing and gearbox temperatures.
 * Iteration stops after ten runs or once both temperatures change by no more than one degree. The
 * last current is then clamped to the range from zero to the maximum current.
 */
using System;
using System.Collections.Generic;
using Shared.Motor.DomainServices.ThermalModel.Common;
using Shared.Motor.DomainServices.ThermalModel.Compare;
using Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.ThermalModel;

namespace Shared.Motor.DomainServices.ThermalModel.CurrentOperations
{
    public class StallCurrentCalculator : IStallCurrentCalculator
    {
        //private constants
        private const double AllowedTempDiff = 1.0;
        private const double MaxNumberIterations = 10;

        private readonly IThermalModelCalculator _thermalModelCalculator;
        private readonly double _maxCurrent;

        public StallCurrentCalculator(IThermalModelCalculator thermalModelCalculator, double maxCurrent)
        {
            if (thermalModelCalculator == null)
            {
                throw new ArgumentNullException(nameof(thermalModelCalculator));
            }

            _thermalModelCalculator = thermalModelCalculator;
            _maxCurrent = maxCurrent;
        }

        public (double stallCurrent, Temperatures temperatures) CalculateStallCurrent(double tempHousing, double tempGearbox, double tempWinding)
        {
            var stallCurrent = _maxCurrent;

            // The same four zero losses are passed on every run.
            var lossesMotor = new List<double> { 0, 0, 0, 0 };

            var actualTemperatures = new Temperatures();

            // Starting above the allowed difference makes the model run at least once.
            var diffTempStepBefore = 2.0;

            for (var runIteration = 0; runIteration < MaxNumberIterations && CompareDouble.IsGreater(diffTempStepBefore, AllowedTempDiff); runIteration++)
            {
                (actualTemperatures, stallCurrent) = _thermalModelCalculator.CalculateThermalModel(tempHousing, tempGearbox, tempWinding, lossesMotor);

                if (actualTemperatures == null)
                {
                    throw new ArgumentNullException(nameof(actualTemperatures));
                }

                // The housing temperature is compared with the stator iron result, and the larger
                // of the two changes decides convergence: housing moving 0.5 and gearbox moving
                // 1.5 keeps the loop going.
                var diffTempHousingBefore = Math.Abs(tempHousing - actualTemperatures.TemperatureFeStator);
                var diffTempGearboxBefore = Math.Abs(tempGearbox - actualTemperatures.TemperatureGearbox);
                diffTempStepBefore = Math.Max(diffTempHousingBefore, diffTempGearboxBefore);

                tempHousing = actualTemperatures.TemperatureFeStator;
                tempGearbox = actualTemperatures.TemperatureGearbox;
            }


            if (CompareDouble.IsGreater(stallCurrent, _maxCurrent))
            {
                return (_maxCurrent, actualTemperatures);
            }

            // Results below 0.0001, negative ones included, are reported as zero; results above
            // the maximum current are replaced by the maximum.
            if (CompareDouble.IsLower(stallCurrent, 0.0001))
            {
                return (0.0, actualTemperatures);
            }

            return (stallCurrent, actualTemperatures);
        }
    }
}
