/*
 * Checks whether a converter can carry a repeating current load profile by accumulating a thermal
 * overload value sample by sample. The constructor derives an overload time constant and a derated
 * reference current once. CalculateOverload then runs the whole profile twice through
 * Calculate4OneLoadCycle, and the end state of the first run is the start of the second. Reaching
 * the hard cap in either run is an error. Otherwise the growth between the two runs reveals
 * accumulation, CalculateCyclesUntilOverload estimates the cycles left, and GetValidationResult
 * classifies the end value against the warning and error limits.
 */
using System;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Common.Derating;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.DomainServices.Common.OverloadCalculation
{
    public class ConverterOverloadCalculator
    {
        /// <summary>
        /// This is the hard cap on the overload value, shown as 120 % once multiplied by 100. A
        /// cycle stops as soon as the value reaches it.
        /// </summary>
        private const double OverloadMaxLimit = 1.2;
        /// <summary>
        /// This is the minimum growth between the first and second run that counts as accumulation.
        /// Smaller differences are treated as a steady state.
        /// </summary>
        private const double Delta4AccumulationDetection = 0.00001;
 
        private readonly CurrentCourse _currentCourse;
        private readonly PowerStackData _powerStackData;
        private readonly double _timeConstant;
        private readonly double _converterRefCurrent;

        public ConverterOverloadCalculator(CurrentCourse currentCourse, PowerStackData powerStackData, DeratingOverloadFactors deratingFactors)
        {
            _currentCourse = currentCourse;
            _powerStackData = powerStackData;
            (_timeConstant, _converterRefCurrent) = CalculateFcSpecificValues(_powerStackData, deratingFactors);
        }

        public (ValidationResult, DimensioningResultsOverload) CalculateOverload()
        {
            // Incomplete input gives Irrelevant and an empty result instead of an exception.
            if (_powerStackData == null || _currentCourse?.DeltaT == null)
            {
                return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
            }

            if (_currentCourse.CurrentValues == null || _currentCourse.OutputFrequency == null)
            {
                return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
            }

            // Each current sample needs an output frequency at the same index. With unequal
            // lengths the loop would index past the shorter list.
            if (_currentCourse.CurrentValues.Count != _currentCourse.OutputFrequency.Count)
            {
                return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
            }

            // The limits are stored as percentages, so a limit of 80 becomes 0.8 to match the
            // fractional overload value.
            double errorLimit = _powerStackData.ErrorLimit.Value / 100;
            double warningLimit = _powerStackData.WarningLimit.Value / 100;

            #region 1. Lauf um Startwerte zu berechnen

            // The first run starts cold from zero, and its end value is the state left after one
            // full cycle.
            var (startVal, peakVal, timeSum, errorLimitReached) = Calculate4OneLoadCycle(0, 0, 0, false, errorLimit);

            // initialer lauf führt zu überlast => abbruch
            if (startVal >= OverloadMaxLimit)
            {
                return (ValidationResult.Error, new DimensioningResultsOverload(startVal*100, _powerStackData.ErrorLimit.Value, timeSum, 1, false));
            }

            #endregion

            #region 2. Lauf um Differenz zu berechnen

            // Repeating the cycle from the first run's end state shows whether the value keeps
            // growing from one cycle to the next.
            var (finalVal, _, _, _) = Calculate4OneLoadCycle(startVal, peakVal, timeSum, errorLimitReached, errorLimit);

            // 2. lauf !! führt zu überlast => abbruch
            if (finalVal >= OverloadMaxLimit)
            {
                return (ValidationResult.Error, new DimensioningResultsOverload(finalVal*100, _powerStackData.ErrorLimit.Value, timeSum, 2, false));
            }

            var diff = finalVal - startVal;
            // Example: a startVal of 0.40 and a finalVal of 0.65 give a diff of 0.25, far above
            // the threshold, so the load counts as accumulating.
            bool isAccumulating = diff > Delta4AccumulationDetection;

            int? cyclesUntilOverload = null;
            // The time stays null when the first run never crossed the error limit and nothing
            // accumulates.
            double? timeUntilOverload = (errorLimitReached || isAccumulating) ? timeSum : null;
            double? accumulationPer5 = null;
            
            if (isAccumulating)
            {
                // when accumulating, we 'pretend' to reach the overload
                finalVal = OverloadMaxLimit;
                accumulationPer5 = diff;
                var (cycles, remainingTime) = CalculateCyclesUntilOverload(errorLimit, startVal, diff);
                cyclesUntilOverload = cycles;
                // This scales the fractional cycle count by the cycle length. For example, 3.4
                // cycles of 30 samples at a DeltaT of 10 give 1020.
                timeUntilOverload = remainingTime*_currentCourse.CurrentValues.Count*(_currentCourse.DeltaT.Value);

            }
            
            var resultUtilisation = finalVal*100;
            var resultErrorLimit = _powerStackData.ErrorLimit.Value;
            var resultTimeUntilOverload = timeUntilOverload;
            var resultNbrOfCyclesUntilOverload = cyclesUntilOverload;
            var resultAccessOverload = false;
            // This stays null when there is no accumulation, because multiplying a null nullable
            // yields null.
            var resultOverloadAccumulationPerCycle = accumulationPer5 * 100;

            var result = new DimensioningResultsOverload(resultUtilisation, resultErrorLimit, resultTimeUntilOverload,
                resultNbrOfCyclesUntilOverload, resultAccessOverload, resultOverloadAccumulationPerCycle);

            return (GetValidationResult(finalVal, errorLimit, warningLimit, isAccumulating), result);

            #endregion
        }

        /// <summary>
        /// Accumulation always means Error. Otherwise both bounds are inclusive: with a warning
        /// limit of 0.8 and an error limit of 1.0, a value of 0.75 is Ok, 0.9 is Warning and 1.05
        /// is Error.
        /// </summary>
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
        /// <returns>time constant and reference current</returns>
        internal static (double timeConstant, double converterRefCurrent) CalculateFcSpecificValues(
            PowerStackData powerStackData, DeratingOverloadFactors deratingFactors)
        {
            if (powerStackData == null)
            {
                return (0, 0);
            }

            // The time constant is scaled by the overload factor squared minus one. For example, a
            // TimeConstant of 300 and an OverloadFactor of 1.5 give 300 × 1.25 = 375.
            var tauOver = powerStackData.TimeConstant.Value * (Math.Pow(powerStackData.OverloadFactor.Value, 2) - 1);

            // The reference current is reduced by the reserve factor and by the temperature,
            // DC-link voltage and pulse frequency derating factors.
            var referenceI = powerStackData.ReferenceCurrent.Value * powerStackData.ReserveFactor.Value *
                             deratingFactors.Factor4Temperature *
                             deratingFactors.Factor4DcLinkVoltage *
                             deratingFactors.Factor4PulseFrequency;

            return (tauOver, referenceI);
        }

        /// <summary>
        /// berechnet pt_aktuell - pt_max-ratio in einem 1 (5 minuten interval) mit entsprechenden start bedingungen
        /// </summary>
        internal (double resultUtilisation, double resultPeakValue, double resultTimeSum, bool resultErrorLimitReached) Calculate4OneLoadCycle(
            double startValue, double peakStartValue, double timeSumStartValue, bool errorLimitReachedStartValue, double errorLimit)

        {
            double actualValue = startValue;
            double peakValue = peakStartValue;
            double timeSum = timeSumStartValue;
            double tUntilError = timeSumStartValue; // init with timeSum, so that when we don't increase timeSum it stays like timeSum -> time until overload = 0
            bool errorLimitReached = errorLimitReachedStartValue;

            for (var i = 0; i < _currentCourse.CurrentValues.Count; i++)
            {
                var current = _currentCourse.CurrentValues[i];
                var outputFrequency = _currentCourse.OutputFrequency[i];

                // Each sample's output frequency looks up a further derating factor on the power
                // stack's 2D curve, so the reference current changes from sample to sample.
                var deratingFactorForOutputFrequency = ConverterDerating.GetFactorFrom2DCurve(_powerStackData.DeratingOutputFrequency, outputFrequency);

                var referenceIForOutputFrequency = _converterRefCurrent * deratingFactorForOutputFrequency;
                // berechnet Delta_PFC0 der Regression
                actualValue += Calculate4OneLoadSegment(current, referenceIForOutputFrequency, _currentCourse.DeltaT.Value, _timeConstant);

                //IEC 60721-3-3 überlappender PT-berechnung: überlast wird nach unten geschnitten auf 0
                // !!!!!!!!!!!! es entspricht nicht IEC 60721-3-3 wir ignorieren den Einfluss der freien Kühlung (-1.7°C)
                if(actualValue < 0)
                {
                    // Clamping at zero stops light phases from building up negative headroom that
                    // would offset later peaks.
                    actualValue = 0;
                }

                timeSum += _currentCourse.DeltaT.Value;

                if (actualValue > peakValue)
                {
                    peakValue = actualValue;
                }

                // tUntilError keeps advancing only until the error limit is first exceeded, so it
                // ends at the time of that crossing. If the limit was already reached on entry, it
                // stays at the start value.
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
        internal static double Calculate4OneLoadSegment(double loadCurrent, double converterRefCurrent, double deltaT,
            double timeConst)
        {
            // Zero growth is returned when either divisor is zero. Example: a deltaT of 10, a
            // timeConst of 375 and a load 1.5 times the reference give 10/375 × 1.25 ≈ 0.033. A
            // load below the reference gives a negative term that lowers the value.
            return (timeConst == 0 || converterRefCurrent == 0)
                ? 0
                : deltaT / timeConst * (Math.Pow(loadCurrent / converterRefCurrent, 2) - 1);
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

            // The +1 counts the first cycle already run. With a limit of 1.0, a one-cycle value of
            // 0.4 and growth of 0.25, this gives 0.6/0.25 + 1 = 3.4, which is returned as 4 whole
            // cycles and 3.4 as the fractional count.
            var nbrOfTimesToOverload = (errorLimit - overloadAfter1) / accumulationPerCycle + 1;

            return ((int)Math.Ceiling(nbrOfTimesToOverload), nbrOfTimesToOverload);
        }
    }
}
