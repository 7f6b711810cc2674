using System;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.OverloadCalculations;

/// <summary>
/// Calculates the overload for a motor run point using the advanced SINAMICS method.
/// Based on peak and pulse values for a defined load.
/// (advanced algorithm, Model 1)
/// </summary>
public class OverloadCalculatorSinamicsModel1 : IMotorOverloadCalculator
{
    /// <summary>
    /// The overload can reach at maximum 1.2-fold of the motor's overload value.
    /// Above, the pulse current is limited to the value representing this overload peak.
    /// ("Spitzenwert")
    /// </summary>
    private const double OverloadMaxLimit = 1.2;

    /// <summary>
    ///  Small delta for detection of effective accumulation of energy.
    /// </summary>
    private const double Delta4AccumulationDetection = 0.00001d;

    private const double ErrorLimit = 1d;
    /// <summary>
    /// Values here are relative temperature rises, where 1.0 stands for the full permitted rise, so
    /// the limits need no scaling.
    /// </summary>
    private const double WarningLimit = 0.95;

    private readonly IReadOnlyList<double> _currents;
    private readonly double? _deltaT;
    private readonly double _timeConstant;
    private readonly double _motorI0;
    private readonly double _motorMaxT;
    private readonly double _environmentOrCoolantTemp;

    /// <summary>
    /// Constructor to initialize the new instance.
    /// </summary>
    /// <param name="currents">Time series describing the loads during a pulse period.</param>
    /// <param name="deltaT">Sample length equal to time difference of adjacent load points.Element of (0, ∞).</param>
    /// <param name="timeConstant">The motor's specific time constant. Commonly between 120 s and 650 s (IEC60034-25 5.10). Element of (0, ∞).</param>
    /// <param name="motorI0">Rated current of the motor according to data sheet. Has to be greater than zero.</param>
    /// <param name="motorMaxT">Maximum temperature of the motor according to data sheet. For SINAMICS, the motor's limit temperature
    /// MTRZ is used equal as the winding temperature limit. Only one is used here. For MotorLimitTemperatureStageZ tm</param>
    /// <param name="environmentOrCoolantTemp">Ambient temperature or coolant temperature for the motor according to data sheet.</param>
    public OverloadCalculatorSinamicsModel1(IReadOnlyList<double> currents, double? deltaT,
        double timeConstant, double motorI0, double motorMaxT, double environmentOrCoolantTemp)
    {
        _currents = currents;
        _deltaT = deltaT;
        _timeConstant = timeConstant;
        _motorI0 = motorI0;
        _environmentOrCoolantTemp = environmentOrCoolantTemp;
        // Only the permitted rise above ambient or coolant is stored. Example: 155 °C limit at 40
        // °C ambient gives 115 K. All overload values below are fractions of this rise.
        _motorMaxT = motorMaxT - _environmentOrCoolantTemp;
    }

    /// <summary>
    /// Calculates the overload value 'A' as the highest utilisation for the given current time series,
    /// using the advanced motor overload calculation method defined in SINAMICS by model 1.
    /// </summary>
    /// <returns>Returns the failure reason and a result data if the computation has been successful.</returns>
    public (ValidationResult, DimensioningResultsOverload) CalculateOverload()
    {
        if (_deltaT == null)
        {
            return (ValidationResult.Error, new DimensioningResultsOverload());
        }

        if (_currents == null)
        {
            return (ValidationResult.Error, new DimensioningResultsOverload());
        }

        (double lastValue, double peakValue, double timeSum, bool errorLimitReached) = Calculate4OneLoadCycle(0.0, 0.0, 0.0, false);
        // The first cycle starts cold (0). A relative rise above 1.2 means the peak limit has
        // already been passed.
        if (Compare.Double.IsGreater(lastValue, OverloadMaxLimit, SignificantDigits.PercentageBetween0_100))
        {
            // The last argument is the number of cycles after which the limit was exceeded.
            return (ValidationResult.Error, new DimensioningResultsOverload(lastValue * 100d, 100d, timeSum, 1));
        }

        // Computation of stable overload values after skipped segments.
        (double lastValueAfter2, peakValue, timeSum, bool errorLimitReachedAfter2) = Calculate4OneLoadCycle(lastValue, peakValue, timeSum, errorLimitReached);
        if (Compare.Double.IsGreater(lastValueAfter2, 1.0, SignificantDigits.PercentageBetween0_100))
        {
            // Reports one cycle if the limit was already crossed in the first cycle, otherwise
            // two.
            return (ValidationResult.Error, new DimensioningResultsOverload(lastValueAfter2 * 100d, 100d, timeSum, errorLimitReached ? 1 : 2));
        }

        bool accumulatingDetection = lastValueAfter2 - lastValue > Delta4AccumulationDetection;
        int? cycleCountUntilOverload = null;
        // The time is only reported when the error limit was crossed in one of the two cycles;
        // otherwise it stays null.
        double? timeInSecUntilOverload = errorLimitReached || errorLimitReachedAfter2 ? timeSum : null;
        bool accumulatorConsumptionIsActive = false;
        if (accumulatingDetection)
        {
            // Accumulating behavior is detected, so we use the special handling.
            peakValue = CalculateOverloadForAccumulatingLoad(lastValue);
            if (Compare.Double.IsGreater(peakValue, 1.0, SignificantDigits.PercentageBetween0_100))
            {
                double timePerCycleInSec = _currents.Count * _deltaT!.Value;
                // When the estimate exceeds the limit, it is reported as reached after two cycle
                // lengths.
                timeInSecUntilOverload = timePerCycleInSec * 2.0;
                cycleCountUntilOverload = 2;

                accumulatorConsumptionIsActive = true;
            }
        }

        DimensioningResultsOverload resultOverload = new DimensioningResultsOverload(
            peakValue * 100d,
            100,
            timeInSecUntilOverload,
            cycleCountUntilOverload,
            accumulatorConsumptionIsActive);

        return (GetValidationResult(peakValue, ErrorLimit, WarningLimit), resultOverload);
    }

    /// <summary>
    /// Return ValidationResult based on utilisation and error and warning limits.
    /// </summary>
    /// <param name="utilisation">current utilisation</param>
    /// <param name="errorLimit">upper limit; no changes above utilisation equal to errorLimit.</param>
    /// <param name="warningLimit">upper limit for EOptimalSolution; EOK above, up to utilisation equal to errorLimit.</param>
    /// <returns>Returns current validation result, depending of utilisation, error and warnings limits.</returns>
    internal static ValidationResult GetValidationResult(double utilisation, double errorLimit, double warningLimit)
    {
        if (Compare.Double.IsLowerOrEqual(utilisation, warningLimit, SignificantDigits.PercentageBetween0_100))
        {
            return ValidationResult.Ok;
        }

        if (Compare.Double.IsLowerOrEqual(utilisation, errorLimit, SignificantDigits.PercentageBetween0_100))
        {
            return ValidationResult.Ok;
        }

        return ValidationResult.Error;
    }

    /// <summary>
    /// Calculates the pulse sequence, until energy summation is in idle state.
    /// Uses Sinamics model 1 motor overload calculation method.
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
    internal (double lastValue, double overloadPeakValue, double timeSinceErrorLimitExceeded, bool errorLimitReached) Calculate4OneLoadCycle(double startValue, double peakStartValue, double timeSumStartValue, bool errorLimitReachedStartValue)
    {
        // SINAMICS Model 1 calculation
        double val = startValue;
        double peak = peakStartValue;
        // Despite its name, this sum counts all samples. overloadTimeSum holds the value frozen at
        // the first crossing of the limit.
        double timeSumSinceErrorLimitExceeded = timeSumStartValue;
        double overloadTimeSum = timeSumStartValue;
        bool errorLimitExceeded = errorLimitReachedStartValue;

        for (int i = 0; i < _currents.Count; i++)
        {
            double iLast = _currents[i];
            // Unlike MiControl, the new value replaces the previous one, because the thermal model
            // already contains the previous state.
            val = Calculate4OneLoadSegment(iLast, _motorI0, _deltaT!.Value, _timeConstant, _motorMaxT, val, _environmentOrCoolantTemp);
            timeSumSinceErrorLimitExceeded += _deltaT!.Value;
            if (Compare.Double.IsGreater(val, peak))
            {
                peak = val;
            }

            if (errorLimitExceeded == false)
            {
                overloadTimeSum = timeSumSinceErrorLimitExceeded;
            }

            if (Compare.Double.IsGreater(val, 1.0))
            {
                errorLimitExceeded = true;
            }

            // Above the 1.2 peak limit the value is clamped and the rest of the cycle is skipped.
            if (Compare.Double.IsGreater(val, OverloadMaxLimit))
            {
                val = OverloadMaxLimit;
                break;
            }
        }

        return (val, peak, overloadTimeSum, errorLimitExceeded);
    }

    /// <summary>
    /// Calculates overload value for one "ideal" load segment.
    /// </summary>
    /// <param name="loadCurrent">Current of load segment.</param>
    /// <param name="motorIo">Rated current of the motor according to data sheet. Has to be greater than zero.</param>
    /// <param name="deltaT">Sample length equal to time difference of adjacent load points.
    /// Defines the length of the segment. Element of (0, ∞).</param>
    /// <param name="timeConst">The motor's specific time constant tau2. Commonly between 120 s and 650 s (IEC60034-25 5.10).
    /// Element of (0, ∞).</param>
    /// <param name="motorMaxT">Maximum temperature of the motor according to data sheet.</param>
    /// <param name="prevTerm">Previous term for the temperature progression. Used to detect accumulation.</param>
    /// <param name="environmentOrCoolantTemp">Ambient temperature or coolant temperature for the motor according to data sheet.</param>
    /// <returns>Returns the overload value for one "ideal" segment.</returns>
    internal static double Calculate4OneLoadSegment(double loadCurrent, double motorIo, double deltaT, double timeConst, double motorMaxT, double prevTerm, double environmentOrCoolantTemp)
    {
        // Guards the divisions below; with a zero time constant or zero rated current the state is
        // left unchanged.
        if (timeConst == 0 || motorIo == 0)
        {
            return prevTerm;
        }

        // Converts the relative rise back into an absolute temperature.
        double a1 = (prevTerm * motorMaxT) + environmentOrCoolantTemp;
        // First-order heating over one sample. Example: deltaT = 1 s, τ = 300 s gives e^(−1/300) ≈
        // 0.9967, so the temperature moves about 0.33 % toward its steady-state value per sample.
        double tauFactor = Math.Exp(-1 * deltaT / timeConst);
        double loadFactor = Math.Pow(loadCurrent, 2) / Math.Pow(motorIo, 2);
        double currTemperature = a1 + ((1 - tauFactor) * ((loadFactor * motorMaxT) - a1));
        // The temperature cannot fall below ambient or coolant, so the relative value never
        // becomes negative.
        if (Compare.Double.IsLower(currTemperature, environmentOrCoolantTemp))
        {
            currTemperature = environmentOrCoolantTemp;
        }

        // Result is a fraction of the permitted rise. Example: 97.5 °C at 40 °C ambient with 115 K
        // permitted gives 0.5.
        return (currTemperature - environmentOrCoolantTemp) / motorMaxT;
    }

    /// <summary>
    /// Calculates the overload for an averaged load for the case, that an accumulating overload behavior is detected.
    /// </summary>
    /// <param name="overloadAfter1">Overload progression after one load cycle.</param>
    /// <returns>Returns the modified overload value for the case of accumulation.</returns>
    internal double CalculateOverloadForAccumulatingLoad(double overloadAfter1)
    {
        // Guards the divisions by the time constant, I0 and the permitted rise below.
        if (_timeConstant == 0 || _motorI0 == 0 || _motorMaxT == 0)
        {
            return overloadAfter1;
        }

        // Duration of one load cycle.
        double t = _currents.Count * _deltaT!.Value;

        // * 100 % as in adaption for the calculation of overload over percent.
        double valCache = overloadAfter1 * _motorMaxT;

        // R325323: corrected formula in acc. with SINAMICS documentation (7.2019)
        double tauFactor = Math.Exp(-1.0 * t / _timeConstant);
        // Scales the rise after one cycle to its steady-state value using 1 − e^(−t/τ). Example:
        // 0.5 · 115 K with t = τ gives 57.5 / 0.632 ≈ 91 K, to which the ambient value is added.
        double a2 = valCache / (1 - tauFactor) + _environmentOrCoolantTemp;
        // Equivalent constant current that would produce this temperature.
        double ia2 = Math.Sqrt(a2 / _motorMaxT * Math.Pow(_motorI0, 2));

        // InfinityLoop time segment tinf increased to 10000*timeConstant to avoid convergence slow independent from load level.
        double tinf = 10000 * _timeConstant;

        // Result is not clean (up to 103 %) for Math.Exp(-1.0 * tinf / this._timeConstant).
        tauFactor = Math.Exp(-1.0 * tinf / _timeConstant);

        // R325323: corrected formula
        double valPow = Math.Pow(ia2, 2) / Math.Pow(_motorI0, 2);
        // Steady-state relative rise for the equivalent current; e^(−10000) is 0, so (1 −
        // tauFactor) is practically 1.
        double overload =
            (_environmentOrCoolantTemp +
             ((1 - tauFactor) * ((valPow * _motorMaxT) - _environmentOrCoolantTemp)) -
             _environmentOrCoolantTemp) / _motorMaxT;

        // The estimate already passes the limit, so it is capped at the 1.2 peak without
        // simulating a further cycle.
        if (Compare.Double.IsGreater(overload, ErrorLimit))
        {
            // The error limit has been reached after the first cycle.
            // Maximum allowed peak value is reached:
            // Returning the limit of 120 % as minimum of overload and 1.2.
            return Math.Min(overload, OverloadMaxLimit);
        }

        // Runs one more cycle from the steady-state estimate, so that peaks within the cycle are
        // included.
        var res = this.Calculate4OneLoadCycle(overload, overload, 0.0, false);
        if (Compare.Double.IsGreater(res.overloadPeakValue, ErrorLimit))
        {
            return Math.Min(res.overloadPeakValue, OverloadMaxLimit);
        }

        return res.overloadPeakValue;
    }
}
