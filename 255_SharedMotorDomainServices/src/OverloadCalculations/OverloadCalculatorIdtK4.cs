/*
 * Checks a motor's thermal overload for a repeating load cycle. Each current sample adds heat, (I
 * − I0)² times the heating factor, or removes heat with the cooling factor when it is below I0.
 * The running sum lowers the allowed current from IMax toward I0, and each sample is compared with
 * that allowed current. CalculateOverload runs the cycle twice, the second run starting where the
 * first ended. If the end heat grows between the two runs, heat is piling up, and it estimates how
 * many cycles remain before overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.OverloadCalculations
{
    public class OverloadCalculatorIdtK4 : IMotorOverloadCalculator
    {
        private const double OverloadMaxLimit = 1.2; 
        private const double Delta4AccumulationDetection = 0.00001;
        private const double ErrorLimit = 1.0;
        private const double WarningLimit = 0.95;
        /// <summary>
        /// In GetOverloadLimit, every 655.36 of accumulated sum lowers the allowed current by 1 A.
        /// </summary>
        private const double K4Factor = 65536.0 / 100.0;
        private readonly IReadOnlyList<double> _currents;
        private readonly double? _deltaT;
        private readonly double _motorI0;
        private readonly double _motorIMax;
        private readonly double _heatingFactor;
        private readonly double _coolingFactor;

        public OverloadCalculatorIdtK4(IReadOnlyList<double> currents, double? deltaT, double motorI0, 
            double motorIMax, double heatingFactor, double coolingFactor)
        {
            _currents = currents;
            _deltaT = deltaT;
            _motorI0 = motorI0;
            _motorIMax = motorIMax;
            _heatingFactor = heatingFactor;
            _coolingFactor = coolingFactor;
        }

        public (ValidationResult, DimensioningResultsOverload) CalculateOverload()
        {
            // Calculate4OneLoadCycle reads _deltaT.Value and iterates _currents, so neither may be
            // null past this point.
            if (_deltaT == null || _currents == null )
            {
                return (ValidationResult.Irrelevant, new DimensioningResultsOverload());
            }

            // First cycle from a cold start: no heat, no peak, no time and no error yet.
            var (accumulationStart1, _, peakOverload1, timeSum1, stuckOverloadedFirst) =
                Calculate4OneLoadCycle(0, 0, 0, false);
            // A peak ratio above 1.2 ends the check at once, reported as the capped 120% with the
            // first cycle's time.
            if (Compare.Double.IsGreater(peakOverload1, OverloadMaxLimit, 3))
            {
                return (ValidationResult.Error, new DimensioningResultsOverload(100.0 * OverloadMaxLimit, 100, timeSum1));
            }

            // The second cycle continues from the first cycle's end heat, peak, time sum and error
            // flag. Its peak therefore covers both cycles, and its time keeps counting on from the
            // first cycle.
            var (accumulationEnd1, overloadAfter1, accumulationEnd1PeakOverload, timeSum2, stuckOverloadedSecond) =
                Calculate4OneLoadCycle(accumulationStart1, peakOverload1, 
                    timeSum1, stuckOverloadedFirst);

            if (Compare.Double.IsGreater(accumulationEnd1PeakOverload, 1.0, 3))
            {
                return (ValidationResult.Error, 
                    new DimensioningResultsOverload(100.0 * Math.Min(OverloadMaxLimit, accumulationEnd1PeakOverload), 100, 
                    timeSum2));
            }

            // Growth of the end heat from one cycle to the next. For example, 50 after the first
            // cycle and 60 after the second gives 10, which counts as accumulation.
            var accumulationPerCycle = accumulationEnd1 - accumulationStart1;
            bool hasAccumulation = accumulationPerCycle > Delta4AccumulationDetection;

            int? numberOfCyclesUntilOverload = null;
            double? lastImmediateOverload = null;
            if (stuckOverloadedFirst || stuckOverloadedSecond) lastImmediateOverload = timeSum2;

            bool probablyIndefinitelyStucklyOverloaded = false;
            // When heat builds up, utilisation is forced to 120%, which GetValidationResult turns
            // into Error. The first cycle's end heat is passed as the starting level and the
            // second cycle's highest heat as the peak. The time is at least two cycles: 10 samples
            // of 0.1 s with 5 cycles left gives 5 s, and 0 cycles gives 2 s.
            if (hasAccumulation)
            {
                accumulationEnd1PeakOverload = OverloadMaxLimit;
                numberOfCyclesUntilOverload = CalculateCyclesUntilOverload(_currents.Max(), _motorIMax,
                    accumulationStart1, overloadAfter1, accumulationPerCycle).Item1;
                double cycleDuration = _currents.Count * _deltaT.Value;
                lastImmediateOverload = Math.Max(2, numberOfCyclesUntilOverload.GetValueOrDefault()) * cycleDuration;
                probablyIndefinitelyStucklyOverloaded = true;
            }

            var results = new DimensioningResultsOverload(accumulationEnd1PeakOverload * 100.0, 100.0, lastImmediateOverload,
                numberOfCyclesUntilOverload, 
                probablyIndefinitelyStucklyOverloaded, null);
            return (GetValidationResult(accumulationEnd1PeakOverload, ErrorLimit, WarningLimit), results);
        }

        /// <summary>
        /// Utilisation up to the warning limit is Ok, up to the error limit it is a Warning, and
        /// above that it is an Error. Both bounds are compared at precision 3, so 0.97 against
        /// 0.95/1.0 gives Warning.
        /// </summary>
        internal static ValidationResult GetValidationResult(double utilisation, double errorLimit, double warningLimit)
        {
            if (Compare.Double.IsLowerOrEqual(utilisation, warningLimit, 3))
            {
                return ValidationResult.Ok;
            }

            if (Compare.Double.IsLowerOrEqual(utilisation, errorLimit, 3))
            {
                return ValidationResult.Warning;
            }

            return ValidationResult.Error;
        }

        /// <summary>
        /// Returns the end heat, the highest heat, the highest current-to-allowed ratio (never
        /// below peakStartValue), the time sum and whether any ratio went above 1.0. The time sum
        /// stops after the first sample above 1.0, counting that sample, and does not advance at
        /// all if the flag starts true.
        /// </summary>
        internal (double, double, double, double, bool) Calculate4OneLoadCycle(double startOverload, 
            double peakStartValue, double timeSumStartValue, bool errorLimitReachedStartValue)
        {
            double endOverload = startOverload;  
            double loadCycleMaxOverload = startOverload; 
            double intermediatePeakOverload = peakStartValue;
            double intermediateTimeSum = timeSumStartValue;
            double resultTimeSum = timeSumStartValue;
            bool errorLimitReached = errorLimitReachedStartValue;
            for (int i = 0; i < _currents.Count; ++i)
            {
                var loadCurrent = _currents[i];
                endOverload += Calculate4OneLoadSegment(loadCurrent, _motorI0,
                    _heatingFactor, _coolingFactor, _deltaT.Value);
                // Overload cannot be below zero (negativ overload is impossible):
                if (endOverload < 0)
                {
                    endOverload = 0;
                }
                
                intermediateTimeSum += _deltaT.Value;
                double overloadLimit = GetOverloadLimit(_motorI0, _motorIMax, endOverload);
                // Calculate the peak overload (max (1 overloadLimit))
                double overload = loadCurrent / overloadLimit;
                if (Compare.Double.IsGreater(endOverload, loadCycleMaxOverload))
                {
                    loadCycleMaxOverload = endOverload;
                }

                if (Compare.Double.IsGreater(overload, intermediatePeakOverload))
                {
                    intermediatePeakOverload = overload;
                }
                
                if (!errorLimitReached)
                {
                    resultTimeSum = intermediateTimeSum;
                }

                if (Compare.Double.IsGreater(overload, 1.0, 3))
                {
                    errorLimitReached = true;
                }
            }

            return (endOverload, loadCycleMaxOverload, intermediatePeakOverload, resultTimeSum, errorLimitReached);
        }

        /// <summary>
        /// Allowed current = iMax − sum / 655.36, clamped to [i0, iMax]. With iMax 20, i0 10 and
        /// sum 3276.8 it is 15; any sum of 6553.6 or more gives 10.
        /// </summary>
        internal static double GetOverloadLimit(double i0, double iMax, double sumOverload)
        {
            var boundedOverload = iMax - sumOverload / K4Factor;
            
            if (Compare.Double.IsLower(boundedOverload, i0))
            {
                return i0;
            }

            if (Compare.Double.IsGreater(boundedOverload, iMax))
            {
                return iMax;
            }

            return boundedOverload;
        }

        /// <summary>
        /// At 12 A against an I0 of 10 A, with heating factor 0.5 and deltaT 0.1, this adds 2² ×
        /// 0.5 × 0.1 × 1000 = 200. At 8 A it removes 4 × coolingFactor × 100.
        /// </summary>
        internal static double Calculate4OneLoadSegment(double loadCurrent, double motorIo, 
            double heatingFactor, double coolingFactor, double deltaT)
        {
            var overload = loadCurrent - motorIo;
            if (Compare.Double.IsLower(overload, 0))
            {
                return -1 * overload * overload * coolingFactor * deltaT * 1000;
            }

            return overload * overload * heatingFactor * deltaT * 1000;
        }
        
        /// <summary>
        /// (motorIMax − maxLoadCurrent) × K4Factor is the sum at which the allowed current drops to
        /// the highest load current. For IMax 20 and a 15 A maximum that is 3276.8; from a start of
        /// 276.8 at 100 per cycle this gives 30 cycles, less the reserve. A zero step returns (0,
        /// 0) before the division, as does any non-positive result.
        /// </summary>
        internal static (int, double) CalculateCyclesUntilOverload(double maxLoadCurrent, double motorIMax, 
            double overloadAfter1, double peakOverloadIn2NdCycle, double accumulationPerCycle)
        {
            if (accumulationPerCycle == 0)
            {
                return (0, 0);
            }

            var neededNumberOfCycles = ((motorIMax - maxLoadCurrent) * K4Factor 
                                        - overloadAfter1) / accumulationPerCycle
                                       - GetNumberCyclesAsReserve(
                                           peakOverloadIn2NdCycle, overloadAfter1, accumulationPerCycle);

            if (Compare.Double.IsLowerOrEqual(neededNumberOfCycles, 0))
            {
                return (0,0);
            }

            return ((int) Math.Ceiling(neededNumberOfCycles), neededNumberOfCycles);
        }

        /// <summary>
        /// Reserve for the rise within a cycle above its starting level. A peak of 576.8 over a
        /// start of 276.8 at 100 per cycle gives ceil(3) − 2 = 1; negative results become 0.
        /// </summary>
        internal static double GetNumberCyclesAsReserve(double peakOverloadIn2NdCycle,
            double overloadAfter1, double accumulationPerCycle)
        {
            double additionalCycles = Math.Ceiling((peakOverloadIn2NdCycle - overloadAfter1) / accumulationPerCycle) - 2;
            if (additionalCycles < 0)
            {
                return 0;
            }

            return additionalCycles;
        }
    }
}
