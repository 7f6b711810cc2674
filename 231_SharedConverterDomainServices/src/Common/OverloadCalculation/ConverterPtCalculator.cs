/*
 * Runs the same two-pass overload check as the current-based calculator, but over a power profile.
 * Each sample's absolute power is compared linearly with a reserve-scaled average power, instead
 * of squaring a current ratio, and output frequency plays no part. The constructor derives the
 * time constant and the average power once. CalculateOverload checks the inputs, runs the cycle
 * twice and reports the peak value rather than the end value as utilisation. Every result it
 * builds, error results included, is marked as a pt overload result. Accumulation between the runs
 * forces an error and drives the cycles-until-overload estimate.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Common.OverloadCalculation
{
    public class ConverterPtCalculator
    {
        private const double OverloadMaxLimit = 1.2;
        private const double Delta4AccumulationDetection = 0.00001;

        private readonly PowerCourse _powerCourse;
        private readonly PowerStackData _powerStackData;
        private readonly double _timeConstant;
        private readonly double _converterAvgPower;

        public ConverterPtCalculator(PowerCourse powerCourse, PowerStackData powerStackData)
        {
            _powerCourse = powerCourse;
            _powerStackData = powerStackData;
            (_timeConstant, _converterAvgPower) = CalculateFcSpecificValues(_powerStackData);
        }

        public (ValidationResult, DimensioningResultsOverload) CalculateOverload()
        {
            if (_powerStackData == null)
            {
                return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
            }

            // Besides the null check, the power stack must pass its pt-data check and the power
            // course must pass IsValid before any calculation.
            if (!_powerStackData.HasValidData4PtCalculation())
            {
                return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
            }

            if (!_powerCourse.IsValid())
            {
                return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
            }

            // The percentage limits become fractions, so a limit of 100 becomes 1.0.
            double errorLimit = _powerStackData.ErrorLimit.Value / 100;
            double warningLimit = _powerStackData.WarningLimit.Value / 100;

            #region 1. Lauf um Startwerte zu berechnen

            // The first run starts from zero, and its end value is the state after one full cycle.
            var (startVal, peakVal, timeSum, errorLimitReached) = Calculate4OneLoadCycle(0, 0, 0, false, errorLimit);

            // initialer lauf führt zu überlast => abbruch
            if (startVal >= OverloadMaxLimit)
            {
                return (ValidationResult.Error,
                    new DimensioningResultsOverload(startVal * 100, _powerStackData.ErrorLimit.Value, timeSum, 1, false, null,
                        includesPtOverloadResult: true));
            }

            #endregion

            #region 2. Lauf um Differenz zu berechnen

            (var finalVal, peakVal, timeSum, var errorLimitReachedSecondRun) = Calculate4OneLoadCycle(startVal, peakVal, timeSum, errorLimitReached, errorLimit);

            // 2. lauf !! führt zu überlast => abbruch
            if (finalVal >= OverloadMaxLimit)
            {
                // By this point peakVal, timeSum and the error flag hold the second run's results,
                // so this error result reports the second run's time.
                return (ValidationResult.Error,
                    new DimensioningResultsOverload(finalVal * 100, _powerStackData.ErrorLimit.Value, timeSum, 2, false, null,
                        includesPtOverloadResult: true));
            }

            var diff = finalVal - startVal;
            // Example: a start of 0.5 and an end of 0.8 give a diff of 0.3, so the load counts as
            // accumulating.
            var isAccumulating = diff > Delta4AccumulationDetection;

            int? cyclesUntilOverload = null;
            // A crossing of the error limit in either run sets the time.
            double? timeUntilOverload = (errorLimitReached || errorLimitReachedSecondRun || isAccumulating) ? timeSum : null;
            double? accumulationPerCycle = null;

            // When the load accumulates, the peak is pinned to the 1.2 cap so utilisation reads
            // 120 %. The cycle estimate uses the first run's end value as the one-cycle level.
            if (isAccumulating)
            {
                // when accumulating, we 'pretend' to reach the overload
                peakVal = OverloadMaxLimit;
                accumulationPerCycle = diff;
                var (cycles, remainingTime) = CalculateCyclesUntilOverload(errorLimit, startVal, diff);
                cyclesUntilOverload = cycles;
                // The count is cast to double so the time is computed in floating point. For
                // example, 2.33 cycles × 30 samples × DeltaT 10 ≈ 700.
                var powerValuesCount = (double)_powerCourse.PowerValues.Count;
                timeUntilOverload = remainingTime * powerValuesCount * _powerCourse.DeltaT;
            }

            // Utilisation is the highest value seen in either run, not the value at the end of the
            // cycle.
            var resultUtilisation = peakVal * 100;
            var resultErrorLimit = _powerStackData.ErrorLimit.Value;
            var resultTimeUntilOverload = timeUntilOverload;
            var resultNbrOfCyclesUntilOverload = cyclesUntilOverload;
            var resultAccessOverload = false;
            var resultOverloadAccumulationPerCycle = accumulationPerCycle * 100;

            // The final true marks the result as a pt overload result, as with the early error
            // returns above.
            var result = new DimensioningResultsOverload(resultUtilisation, resultErrorLimit, resultTimeUntilOverload,
                resultNbrOfCyclesUntilOverload, resultAccessOverload, resultOverloadAccumulationPerCycle, true);

            // Classification also uses the peak, so a brief crossing of the warning limit is
            // reported even if the cycle ends lower.
            return (GetValidationResult(peakVal, errorLimit, warningLimit, isAccumulating), result);

            #endregion
        }

        internal static ValidationResult GetValidationResult(double utilisation, double errorLimit,
            double warningLimit, bool isAccumulating)
        {
            if (isAccumulating)
            {
                return ValidationResult.Error;
            }

            return utilisation <= warningLimit
                ? ValidationResult.Ok
                : utilisation <= errorLimit
                    ? ValidationResult.Warning
                    : ValidationResult.Error;
        }


        /// <summary>
        /// Calculates the specific values for the given converter
        /// </summary>
        /// <returns>time constant and average power</returns>
        internal static (double timeConstant, double converterAvgPower) CalculateFcSpecificValues(
            PowerStackData powerStackData)
        {
            // A missing power time constant or average power yields zeros, and CalculateOverload
            // does no calculation when HasValidData4PtCalculation fails.
            if (powerStackData?.TimeConstantPower == null || powerStackData.PowerAvg == null)
            {
                return (0, 0);
            }

            // This scales linearly, without squaring: a TimeConstantPower of 300 and an
            // OverloadFactor of 1.5 give 300 × 0.5 = 150.
            var tauOver = powerStackData.TimeConstantPower.Value.Value *
                          (powerStackData.OverloadFactor.Value - 1);
            // PowerAvg is multiplied by 1000 and then by the reserve factor. For example, 50 with
            // a reserve of 0.9 gives 45000, and every sample is compared with that figure.
            var converterAvgPower = powerStackData.PowerAvg.Value * 1000 * powerStackData.ReserveFactor.Value;

            return (tauOver, converterAvgPower);
        }

        /// <summary>
        /// berechnet pt_aktuell - pt_max-ratio in einem 1 (5 minuten interval) mit entsprechenden start bedingungen
        /// </summary>
        internal (double resultUtilisation, double resultPeakValue, double resultTimeSum, bool resultErrorLimitReached)
            Calculate4OneLoadCycle(
                double startValue, double peakStartValue, double timeSumStartValue, bool errorLimitReachedStartValue,
                double errorLimit
            )

        {
            double actualValue = startValue;
            double peakValue = peakStartValue;
            double timeSum = timeSumStartValue;
            double tUntilError = timeSumStartValue; // init with timeSum, so that when we don't increase timeSum it stays like timeSum -> time until overload = 0
            bool errorLimitReached = errorLimitReachedStartValue;

            // Only the power values are walked. There is no second list whose length has to match.
            for (var i = 0; i < _powerCourse.PowerValues.Count; i++)
            {
                var power = _powerCourse.PowerValues[i];

                // berechnet Delta_PFC0 der Regression
                actualValue += Calculate4OneLoadSegment(power, _converterAvgPower, _powerCourse.DeltaT.Value, _timeConstant);

                //IEC 60721-3-3 überlappender PT-berechnung: überlast wird nach unten geschnitten auf 0
                // !!!!!!!!!!!! es entspricht nicht IEC 60721-3-3 wir ignorieren den Einfluss der freien Kühlung (-1.7°C)
                if(actualValue < 0)
                {
                    // Clamping at zero stops low-power phases from building up negative headroom.
                    actualValue = 0;
                }

                timeSum += _powerCourse.DeltaT.Value;

                if (actualValue > peakValue)
                {
                    peakValue = actualValue;
                }

                // This records the time up to the first crossing of the error limit and then
                // freezes it.
                if (!errorLimitReached)
                {
                    tUntilError = timeSum;
                }

                if (actualValue > errorLimit)
                {
                    errorLimitReached = true;
                }

                if (actualValue >= OverloadMaxLimit)
                {
                    // The value is pinned at exactly 1.2 so that the caller's >= test against the
                    // cap matches.
                    actualValue = OverloadMaxLimit;

                    // erster Überlastvorgang im Zyklus führt zu Überlast, der Rest muss nicht berechnet werden
                    break;
                }
            }

            return (actualValue, peakValue, tUntilError, errorLimitReached);
        }

        /// <summary>
        /// berechnet pt_aktuell - pt_max-ratio in einem Zeitabschnitt basierend auf der Überlast im Vorigen
        /// </summary>
        internal static double Calculate4OneLoadSegment(double loadPower, double converterAvgPower, double deltaT,
            double timeConst)
        {
            // The absolute value makes negative power count as load too. Example: a deltaT of 10,
            // a timeConst of 150 and |power| of 54000 against 45000 give 10/150 × 0.2 ≈ 0.0133.
            return (timeConst == 0 || converterAvgPower == 0)
                ? 0
                : deltaT / timeConst * (Math.Abs(loadPower) / converterAvgPower - 1);
        }

        /// <summary>
        /// errechnet in wievielen Zyklen die Headroom Utilisation errechnet wird, für den gegebenen Lastzyklus (in Zyklen)
        /// </summary>
        internal static (int numberCycles, double timeRemaining) CalculateCyclesUntilOverload(double errorLimit,
            double overloadAfter1, double accumulationPerCycle)
        {
            // Zero growth yields (0, 0) instead of dividing by zero.
            if (accumulationPerCycle == 0)
            {
                return (0, 0);
            }

            // A value already at or above the error limit after one cycle counts as exactly one
            // cycle.
            if (overloadAfter1 >= errorLimit)
            {
                return (1, 1);
            }

            // The +1 counts the first cycle already run. With a limit of 0.9, a one-cycle value of
            // 0.5 and growth of 0.3, this gives 0.4/0.3 + 1 ≈ 2.33, which Ceiling turns into 3
            // whole cycles.
            var nbrOfTimesToOverload = (errorLimit - overloadAfter1) / accumulationPerCycle + 1;

            return ((int)Math.Ceiling(nbrOfTimesToOverload), nbrOfTimesToOverload);
        }
    }
}
