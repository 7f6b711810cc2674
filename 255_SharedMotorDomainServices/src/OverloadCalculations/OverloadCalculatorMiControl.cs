using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.OverloadCalculations;

/// <summary>
/// Calculates the overload for a motor run point using the advanced MiControl method.
/// Based on accumulating energy consumption during cycles of defined current, while not
/// exceeding maximum limit (motor parameter).
/// </summary>
public class OverloadCalculatorMiControl : IMotorOverloadCalculator
{
    /// <summary>
    /// The overload can reach at maximum 1.2-fold of the motor's overload value.
    /// Above that, the pulse current is limited to the value representing this overload peak.
    /// ("Spitzenwert")
    /// </summary>
    private const double OverloadMaxLimit = 1.2;

    /// <summary>
    ///  Small delta for detection of effective accumulation of energy.
    /// </summary>
    private const double Delta4AccumulationDetection = 0.00001d;

    /// <summary>
    /// The MiControl method handles the percentage differently:
    /// The limit of the base overload is equal to 100%.
    /// </summary>
    private const double ErrorLimit = 1d;

    /// <summary>
    /// Utilisation up to 95 % of the base overload is rated as optimal, above that up to 100 % as
    /// OK; see GetValidationResult.
    /// </summary>
    private const double WarningLimit = 0.95d;

    private readonly IReadOnlyList<double> _currents;
    private readonly double? _deltaT;
    private readonly double _motorI0;
    private readonly double _maxOverload;

    /// <summary>
    /// Constructor to initialize the new instance.
    /// </summary>
    /// <param name="currents">Time series describing the loads during a pulse period.</param>
    /// <param name="deltaT">Sample length equal to time difference of adjacent load points.Element of (0, ∞).</param>
    /// <param name="motorI0">Rated current of the motor according to data sheet.</param>
    /// <param name="motorIMax">Maximum current of the motor according to data sheet. Has to be greater than I0.</param>
    /// <param name="maxCurrentTimeConstant">The motor's specific time constant tMax according to data sheet.Element of (0, ∞). </param>
    public OverloadCalculatorMiControl(IReadOnlyList<double> currents, double? deltaT, double motorI0, double motorIMax, double maxCurrentTimeConstant)
    {
        _currents = currents;
        _deltaT = deltaT;
        _motorI0 = motorI0;
        // Energy budget of the motor: (IMax² − I0²) · tMax. Example: I0 = 10, IMax = 20, tMax = 2
        // gives (400 − 100) · 2 = 600. All consumption values below are compared against this
        // budget.
        _maxOverload = ((motorIMax * motorIMax) - (_motorI0 * _motorI0)) * maxCurrentTimeConstant;
    }

    /// <summary>
    /// Calculates the overload value 'A' as the highest utilisation for the given current time series,
    /// using the advanced motor overload calculation method defined in MiControl.
    /// </summary>
    /// <returns>Returns the failure reason and a result data if the computation has been successful.</returns>
    public (ValidationResult, DimensioningResultsOverload) CalculateOverload()
    {
        // deltaT is dereferenced with "!" in the cycle loop, so a missing sample length has to be
        // rejected here first.
        if (_deltaT == null)
        {
            return (ValidationResult.Error, new DimensioningResultsOverload());
        }

        if (_currents == null)
        {
            return (ValidationResult.Error, new DimensioningResultsOverload());
        }

        (double lastValue, double peakValue, double timeSumForPulse, bool errorLimitCrossed) = Calculate4OneLoadCycle(0.0, 0.0, 0.0, false);
        // The first cycle starts from zero energy; ending above 1.2 times the budget means the
        // motor is already past its peak limit in one cycle.
        if (Compare.Double.IsGreater(lastValue, _maxOverload * OverloadMaxLimit, SignificantDigits.PercentageBetween0_100))
        {
            // The utilisation is reported in percent of the budget, e.g. 720 of 600 gives 120.
            return (ValidationResult.Error, new DimensioningResultsOverload(lastValue / _maxOverload * 100d, 100d, timeSumForPulse));
        }

        // Computation of stable overload values after skipped segments.
        (double lastValueAfter2, peakValue, timeSumForPulse, bool errorLimitCrossedAfter2) = Calculate4OneLoadCycle(lastValue, peakValue, timeSumForPulse, errorLimitCrossed);
        // After two cycles the end value must not exceed the plain budget (factor 1.0), which is
        // stricter than the 1.2 peak limit of the first check.
        if (Compare.Double.IsGreater(lastValueAfter2, _maxOverload * 1.0, SignificantDigits.PercentageBetween0_100))
        {
            return (ValidationResult.Error, new DimensioningResultsOverload(lastValueAfter2 / _maxOverload * 100d, 100d, timeSumForPulse));
        }

        // Energy left over per cycle. Example: 100 after the first cycle and 130 after the second
        // give 30 per cycle.
        double accumulatePerCycle = lastValueAfter2 - lastValue;

        // Tiny differences from floating-point rounding are not treated as accumulation.
        bool accumulatingDetection = accumulatePerCycle > Delta4AccumulationDetection;
        int? cycleCountUntilOverload = null;
        // The time is only reported when the error limit was crossed in one of the two cycles;
        // otherwise it stays null.
        double? timeInSecUntilOverload = errorLimitCrossed || errorLimitCrossedAfter2 ? timeSumForPulse : null;
        double? absoluteValue = null;
        // With accumulation the motor reaches its limit sooner or later, so the peak is set to the
        // 1.2 limit and the remaining cycles are estimated.
        if (accumulatingDetection)
        {
            // Accumulating behavior is detected, so we use the special handling.
            peakValue = _maxOverload * OverloadMaxLimit;
            // Kept as an absolute energy amount and converted to percent of the budget in the
            // result.
            absoluteValue = accumulatePerCycle;
            (cycleCountUntilOverload, double nCalc) = CalculateCyclesUntilOverload(1.0, (lastValue / _maxOverload), accumulatePerCycle / _maxOverload);

            // Calculate time for n cycles, until overload is reached.
            double timePerCycleInSec = _currents.Count * _deltaT.Value;
            // Example: nCalc = 3.5, 100 samples of 0.01 s give 3.5 · 1 s = 3.5 s.
            timeInSecUntilOverload = nCalc * timePerCycleInSec;
        }

        // Percent of the budget. Example: peak 570 of 600 gives 95.
        double utilisation = peakValue / _maxOverload * 100d;
        DimensioningResultsOverload resultOverload = new DimensioningResultsOverload(
            utilisation,
            100d,
            timeInSecUntilOverload,
            cycleCountUntilOverload,
            false,
            absoluteValue / _maxOverload * 100);

        // The ratio passed here is 1.0 at 100 %, which matches ErrorLimit = 1 and WarningLimit =
        // 0.95.
        return (GetValidationResult(peakValue / _maxOverload, ErrorLimit, WarningLimit), resultOverload);
    }

    /// <summary>
    /// Return ValidationResult based on utilisation and error and warning limits.
    /// </summary>
    /// <param name="utilisation">current utilisation</param>
    /// <param name="errorLimit">upper limit; no changes above utilisation equal to errorLimit.</param>
    /// <param name="warningLimit">upper limit for EOptimalSolution; EOK above, up to utilisation equal to errorLimit.</param>
    /// <returns>ValidationResult</returns>
    internal static ValidationResult GetValidationResult(double utilisation, double errorLimit, double warningLimit)
    {
        // Compares with limited significant digits, so values that differ from the limit only by
        // rounding noise count as equal to it.
        if (Compare.Double.IsLowerOrEqual(utilisation, warningLimit, SignificantDigits.PercentageBetween0_100))
        {
            return ValidationResult.Ok;
        }

        if (Compare.Double.IsLowerOrEqual(utilisation, errorLimit, SignificantDigits.PercentageBetween0_100))
        {
            return ValidationResult.Ok;
        }

        // Everything above the error limit is rated insufficient.
        return ValidationResult.Error;
    }

    /// <summary>
    /// Calculates the pulse sequence, until energy summation is in idle state.
    /// Uses the advanced MiControl motor overload calculation method.
    /// </summary>
    /// <param name="startValue">The start energy consumption value of the first pulse current.
    /// Mostly zero for a first calculation. Used to detect accumulation.</param>
    /// <param name="peakStartValue">The start value for the calculation of the peak energy consumption value.
    /// Mostly zero for a first calculation. Used to detect accumulation.</param>
    /// <param name="timeSumStartValue">The start value for the calculation of the displayed time, beginning at first pulse.
    /// Mostly zero for a first calculation. Used to detect time-related accumulation.</param>
    /// <param name="errorLimitReachedStartValue">Input from previous, 
    /// whether the error limit has already reached in a previous cycle.
    /// Used to detect time-related threshold accumulation in past past cycles.</param>
    /// <returns>Returns the summarized energy consumption value of the pulse sequence,
    /// the peak value, the timesum and the boolean, if errorlimit had been reached in past cycles. </returns>
    internal (double lastValue, double peakValue, double timeSumForPulse, bool errorLimitReached) Calculate4OneLoadCycle(
        double startValue, double peakStartValue, double timeSumStartValue, bool errorLimitReachedStartValue)
    {
        // MiControl calculation
        double val = startValue;
        double peak = peakStartValue;
        double timeSum = timeSumStartValue;
        // Time counted only up to the first crossing of the error limit, so the reported time
        // marks when the limit was first exceeded.
        double timeSum4ErrorLimit = timeSumStartValue;
        bool errorLimitReached = errorLimitReachedStartValue;

        for (int i = 0; i < _currents.Count; i++)
        {
            double op = _currents[i];
            // Each sample adds (I² − I0²) · deltaT. Currents below I0 give a negative term, which
            // is the cooling share.
            val += Calculate4OneLoadSegment(op, _motorI0, _deltaT!.Value);

            // If total energy consumption value is reduced below zero, the value is capped to zero.
            if (val < 0)
            {
                // Cooling cannot take the energy below zero, so no cooling credit is stored up for
                // later overload.
                val = 0;
            }

            timeSum += _deltaT!.Value;
            if (val > peak)
            {
                peak = val;
            }

            // Once the limit has been reached, the time is frozen at the sample of the first
            // crossing, including crossings from an earlier cycle.
            if (errorLimitReached == false)
            {
                timeSum4ErrorLimit = timeSum;
            }

            if (val > _maxOverload * ErrorLimit)
            {
                errorLimitReached = true;
            }

            // At the peak limit the value is clamped and the rest of the cycle is skipped. The
            // time counted so far is still returned.
            if (val >= _maxOverload * OverloadMaxLimit)
            {
                val = _maxOverload * OverloadMaxLimit;
                break;
            }
        }

        return (val, peak, timeSum4ErrorLimit, errorLimitReached);
    }

    /// <summary>
    /// Calculates overload value for one "ideal" load segment, representing the energy traffic for 
    /// periodic short-time excusions from rated cycle.
    /// </summary>
    /// <param name="loadCurrent">Current of load segment.</param>
    /// <param name="motorIo">Rated current of the motor according to data sheet. Has to be greater than zero.</param>
    /// <param name="deltaT">Sample length equal to time difference of adjacent load points.
    /// Defines the length of the segment. Element of (0, ∞).</param>
    /// <returns>Returns the overload value for one "ideal" segment.</returns>
    internal static double Calculate4OneLoadSegment(double loadCurrent, double motorIo, double deltaT)
    {
        // Example: I = 12, I0 = 10, deltaT = 0.5 gives (144 − 100) · 0.5 = 22. A negative result
        // means cooling.
        return ((loadCurrent * loadCurrent) - (motorIo * motorIo)) * deltaT;
    }

    /// <summary>
    /// Calculates the number of pulse cycles until an error limit is reached, respecting an accumulation. 
    /// Presumes a constant accumulation per pulse cycle.
    /// </summary>
    /// <param name="errorLimit">Limit, until which the represented load shouldn't exceeded.</param>
    /// <param name="overloadAfter1">Overload value after at least one cycle.</param>
    /// <param name="accumulationPerCycle">Accumulation per cycle, defined by the difference of the overload values of two cycles.</param>
    internal static (int cycleNumberNatural, double cycleNumberCalculated) CalculateCyclesUntilOverload(double errorLimit, double overloadAfter1, double accumulationPerCycle)
    {
        // Without any accumulation the limit is never reached; (0, 0) reports no cycles.
        if (accumulationPerCycle == 0)
        {
            return (0, 0.0);
        }

        // The limit is already met after the first cycle, so one cycle is reported.
        if (overloadAfter1 >= errorLimit)
        {
            return (1, 1.0);
        }

        // Cycle count under a constant rise per cycle. Example: limit 1.0, 0.4 after one cycle,
        // 0.2 per cycle gives (1.0 − 0.4) / 0.2 + 1 = 4 cycles.
        double val = (errorLimit - overloadAfter1) / accumulationPerCycle + 1;
        // Rounded up because a started cycle counts as a whole cycle; the unrounded value is kept
        // for the time estimate.
        return ((int)Math.Ceiling(val), val);
    }
}
