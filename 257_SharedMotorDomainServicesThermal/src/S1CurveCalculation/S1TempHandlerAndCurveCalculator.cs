/*
 * Computes a continuous-duty torque curve. For each speed point, S1CurveCalculator runs the
 * thermal model repeatedly with the losses at the present current, while S1TempHandler tracks the
 * housing and gearbox temperatures, decides when to stop iterating and lowers the winding
 * temperature while the gearbox stays too hot. The handler is stateful and shared across the whole
 * curve, so the calls must come in order: SetTempWinding at the start of each speed point,
 * UpdateTemperatures after each thermal-model evaluation, and IsFurtherIterationNeeded before
 * AdjustTempWinding. Housing and gearbox temperatures and the current carry over from one speed
 * point to the next, so each point starts from where the previous one settled.
 */
using MathNet.Numerics.Interpolation;
using Shared.Motor.DomainServices.ThermalModel.Common;
using Shared.Motor.DomainServices.ThermalModel.CurrentOperations;
using Shared.Motor.DomainServices.ThermalModel.GearboxLossCalculation;
using Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.Comparer4S1;
using Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation.ThermalModel;
using Shared.Motor.DomainServices.ThermalModel.TorqueLossCalculation;

namespace Shared.Motor.DomainServices.ThermalModel.S1CurveCalculation;

/// <summary>
/// Temperatures of one continuous-duty search: housing and gearbox follow the thermal model, the
/// winding temperature is lowered step by step while the gearbox is above its limit.
/// </summary>
public class S1TempHandler : IS1TempHandler
{
    /// <summary>
    /// Start just above ambient, where the housing conductance is defined.
    /// </summary>
    private const double InitialTempAboveAmbient = 1.0;
    private const double WindingTempStep = 1.0;

    private readonly double _ambientTemperature;
    private readonly IHousingTempComparer _housingComparer;
    private readonly IGearboxTempComparer _gearboxComparer;
    private readonly IWindingTempComparer _windingComparer;
    private readonly ICurrentComparer _currentComparer;
    private double _tempWinding;
    /// <summary>
    /// Starts at the largest value so that, until UpdateTemperatures records a real change, the
    /// housing counts as still moving; SetTempWinding restores it for each speed point.
    /// </summary>
    private double _housingTempChange = double.MaxValue;
    private int _iteration;

    public S1TempHandler(double ambientTemperature, double tempHousing, double tempGearbox, double tempWinding,
        IHousingTempComparer housingComparer, IGearboxTempComparer gearboxComparer,
        IWindingTempComparer windingComparer, ICurrentComparer currentComparer)
    {
        _ambientTemperature = ambientTemperature;
        TemperatureHousing = tempHousing;
        TemperatureGearbox = tempGearbox;
        _tempWinding = tempWinding;
        _housingComparer = housingComparer ?? throw new ArgumentNullException(nameof(housingComparer));
        _gearboxComparer = gearboxComparer ?? throw new ArgumentNullException(nameof(gearboxComparer));
        _windingComparer = windingComparer ?? throw new ArgumentNullException(nameof(windingComparer));
        _currentComparer = currentComparer ?? throw new ArgumentNullException(nameof(currentComparer));
    }

    public static (double tempFeStator, double tempGearbox) GetInitialTemperatures(double ambientTemperature) =>
        (ambientTemperature + InitialTempAboveAmbient, ambientTemperature + InitialTempAboveAmbient);

    public double MaxNumberOfIterations => 100;
    public double TemperatureGearbox { get; private set; }
    public double TemperatureHousing { get; private set; }

    public void SetTempWinding(double tempWinding)
    {
        _tempWinding = tempWinding;
        _housingTempChange = double.MaxValue;
        _iteration = 0;
    }

    public void UpdateTemperatures(Temperatures newTemps)
    {
        // Records the change before overwriting the housing temperature, so the housing change is
        // the difference between consecutive passes; TemperatureFeStator is taken as the housing
        // temperature.
        _housingTempChange = newTemps.TemperatureFeStator - TemperatureHousing;
        TemperatureHousing = newTemps.TemperatureFeStator;
        TemperatureGearbox = newTemps.TemperatureGearbox;
    }

    /// <summary>
    /// Another pass while the housing temperature still moves, or while the gearbox is too hot and
    /// the winding can still be lowered.
    /// </summary>
    public bool IsFurtherIterationNeeded(double allowedCurrent)
    {
        // The counter is increased before the test, so with a limit of 100 the method returns true
        // at most 99 times per speed point and the thermal model runs at most 100 times. It also
        // stops at once when the winding is no longer above the housing plus the allowed
        // difference.
        if (++_iteration >= MaxNumberOfIterations || AreWindingAndHousingTempsTooClose())
        {
            return false;
        }

        if (_housingComparer.IsHousingTempDiffHigherThanAllowedDiff(_housingTempChange))
        {
            return true;
        }

        // A current above the maximum leaves headroom: the curve calculator caps it, the gearbox
        // then gets cooler without lowering the winding.
        return _gearboxComparer.IsGearboxTempHigherThanLimitWithAllowedDiff(TemperatureGearbox) &&
               !_currentComparer.IsCurrentHigherThanMax(allowedCurrent) &&
               _windingComparer.IsWindingTempHigherThanMax(_tempWinding, _ambientTemperature + WindingTempStep);
    }

    /// <summary>
    /// True when the winding is not more than 1.0 above the housing. For example, a winding of 120
    /// with a housing of 119.5 gives a bound of 120.5, which 120 does not exceed, so the
    /// temperatures count as too close.
    /// </summary>
    public bool AreWindingAndHousingTempsTooClose() =>
        !_windingComparer.IsWindingTempHigherThanMax(_tempWinding, TemperatureHousing + _housingComparer.AllowedTempDiffHousing);

    public double AdjustTempWinding(double allowedCurrent)
    {
        // Uses the plain gearbox limit, while IsFurtherIterationNeeded uses the limit plus its
        // margin, and lowering needs the winding above ambient plus one step. With ambient 40, a
        // winding of 41.5 drops to 40.5 and then stays, so lowering never takes the winding below
        // ambient.
        if (_gearboxComparer.IsGearboxTempHigherThanLimit(TemperatureGearbox) &&
            _windingComparer.IsWindingTempHigherThanMax(_tempWinding, _ambientTemperature + WindingTempStep))
        {
            _tempWinding -= WindingTempStep;
        }

        return _tempWinding;
    }
}

/// <summary>
/// Continuous-duty output torque per speed point: the thermal model gives the current that keeps
/// the winding at its allowed temperature with the motor and gearbox losses of that current, the
/// current is capped at the stall current and split under the voltage limit.
/// </summary>
public class S1CurveCalculator : IS1CurveCalculator
{
    private readonly double _voltage;
    private readonly double _stallCurrent;
    private readonly IS1TempHandler _s1TempHandler;
    private readonly ICurrentSplitter _currentSplitter;
    private readonly IInterpolation _currentInterpolator;
    private readonly IThermalModelCalculator _thermalModelCalculator;
    private readonly IGearboxLossCalculator _gearboxLossCalculator;
    private readonly ITorqueLossCalculatorLoadDependent _torqueLossCalculatorLoadDependent;
    private readonly IReadOnlyList<double> _noLoadTorqueLosses;
    private readonly IReadOnlyList<double> _windingTemps;

    public S1CurveCalculator(double voltage, double stallCurrent, IS1TempHandler s1TempHandler,
        ICurrentSplitter currentSplitter, IInterpolation currentInterpolator,
        IThermalModelCalculator thermalModelCalculator, IGearboxLossCalculator gearboxLossCalculator,
        ITorqueLossCalculatorLoadDependent torqueLossCalculatorLoadDependent,
        IReadOnlyList<double> noLoadTorqueLosses, IReadOnlyList<double> windingTemps)
    {
        _voltage = voltage;
        _stallCurrent = stallCurrent;
        _s1TempHandler = s1TempHandler ?? throw new ArgumentNullException(nameof(s1TempHandler));
        _currentSplitter = currentSplitter ?? throw new ArgumentNullException(nameof(currentSplitter));
        _currentInterpolator = currentInterpolator ?? throw new ArgumentNullException(nameof(currentInterpolator));
        _thermalModelCalculator = thermalModelCalculator ?? throw new ArgumentNullException(nameof(thermalModelCalculator));
        _gearboxLossCalculator = gearboxLossCalculator ?? throw new ArgumentNullException(nameof(gearboxLossCalculator));
        _torqueLossCalculatorLoadDependent = torqueLossCalculatorLoadDependent ?? throw new ArgumentNullException(nameof(torqueLossCalculatorLoadDependent));
        _noLoadTorqueLosses = noLoadTorqueLosses ?? throw new ArgumentNullException(nameof(noLoadTorqueLosses));
        _windingTemps = windingTemps ?? throw new ArgumentNullException(nameof(windingTemps));
        // The no-load losses and winding temperatures are indexed by speed point, so both lists
        // must have the same length; CalculateS1Curve then requires the speed points to match as
        // well.
        if (noLoadTorqueLosses.Count != windingTemps.Count)
        {
            throw new ArgumentOutOfRangeException(nameof(windingTemps), "Number of torque losses must be the same as number of winding temperatures.");
        }
    }

    /// <summary>
    /// Returns one torque per speed point; the list ends early at the first point where no torque
    /// is left (winding not above housing, or a NaN gearbox loss).
    /// </summary>
    public List<double> CalculateS1Curve(List<double> speedPoints)
    {
        if (speedPoints == null)
        {
            throw new ArgumentNullException(nameof(speedPoints));
        }

        if (speedPoints.Count != _windingTemps.Count)
        {
            throw new ArgumentOutOfRangeException(nameof(speedPoints), "Number of speed points differs from number of winding temperatures.");
        }

        var torques = new List<double>(speedPoints.Count);
        // The first point starts at the stall current; later points start from the current the
        // previous point ended with.
        var current = _stallCurrent;
        for (var index = 0; index < speedPoints.Count; index++)
        {
            var speed = speedPoints[index];
            var tempWinding = _windingTemps[index];
            _s1TempHandler.SetTempWinding(tempWinding);
            double torqueMotor, gearboxLossTorque;
            while (true)
            {
                (torqueMotor, var gearboxLossPower, gearboxLossTorque, var phi) = TorqueAt(index, speed, current, tempWinding);
                var motorLoss = _torqueLossCalculatorLoadDependent.CalculateTorqueLoss(speed, phi);
                var (temps, allowedCurrent) = _thermalModelCalculator.CalculateThermalModel(_s1TempHandler.TemperatureHousing,
                    _s1TempHandler.TemperatureGearbox, tempWinding, new List<double> { 0, motorLoss, 0, gearboxLossPower });
                _s1TempHandler.UpdateTemperatures(temps);
                // The next pass uses the allowed current capped at the stall current. The uncapped
                // value goes to IsFurtherIterationNeeded so it can see when the model allows more
                // than the stall current.
                current = Math.Min(allowedCurrent, _stallCurrent);
                if (!_s1TempHandler.IsFurtherIterationNeeded(allowedCurrent))
                {
                    break;
                }

                tempWinding = _s1TempHandler.AdjustTempWinding(allowedCurrent);
            }

            // This check ends the whole curve, not just this point, so the remaining speed points
            // get no torque. Otherwise the torque is worked out once more with the final current
            // and winding temperature, because the current was updated after the last torque
            // evaluation.
            if (_s1TempHandler.AreWindingAndHousingTempsTooClose())
            {
                break;
            }

            (torqueMotor, _, gearboxLossTorque, _) = TorqueAt(index, speed, current, tempWinding);
            if (double.IsNaN(gearboxLossTorque))
            {
                break;
            }

            // Output torque is the motor torque less the gearbox loss torque, both taken from that
            // final evaluation.
            torques.Add(torqueMotor - gearboxLossTorque);
        }

        return torques;
    }

    private (double torqueMotor, double gearboxLossPower, double gearboxLossTorque, double phi) TorqueAt(int index,
        double speed, double current, double tempWinding)
    {
        // The splitter returns three values and the middle one is not used here; iq and phi feed
        // the torque.
        var (iq, _, phi) = _currentSplitter.SplitCurrents(current, _stallCurrent, speed, _voltage, tempWinding);
        // Motor torque is the interpolated value at phi times iq, less the no-load loss of this
        // speed point. For example, a value of 2.0 at phi times an iq of 5, less a loss of 0.5,
        // gives 9.5.
        var torqueMotor = _currentInterpolator.Interpolate(phi) * iq - _noLoadTorqueLosses[index];
        var (lossPower, lossTorque) = _gearboxLossCalculator.CalculateGearboxLoss(speed, torqueMotor);
        return (torqueMotor, lossPower, lossTorque, phi);
    }
}
