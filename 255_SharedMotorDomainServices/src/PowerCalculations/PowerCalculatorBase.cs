using Compare = Siemens.Sizer.Significance.Compare;
namespace Shared.Motor.DomainServices.PowerCalculations;

using System;
using System.Collections.Generic;
using System.Linq;
using Common.DomainModel.Commons.Curves.DataClasses;
using Common.DomainModel.Commons.Load;
using Common.DomainServices.Commons.UtilizationCalculation;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance.Compare;

/// <summary>
/// Helper class for calculating power from <see cref="AllLoadsAtStage"/> 
/// </summary>
public abstract class PowerCalculatorBase
{
    /// <summary>
    /// Factor applied to strand resistance times current squared to give the winding loss in every
    /// resistance-based power calculation.
    /// </summary>
    internal const double ThreePhasePowerConstant = 4.2;

    /// <summary>
    /// Calculates the power of the motor
    /// </summary>
    /// <param name="loadsOnMotor">the loads that the motor has</param>
    /// <param name="motorEta">the efficiency of the motor</param>
    /// <param name="stallTorque">the stall torque of the motor</param>
    /// <param name="stallCurrent">the stall current of the motor</param>
    /// <param name="strandResistance">the strand resistance of the motor</param>
    /// <param name="currentCourse">the current course of the loads on the motor</param>
    /// <param name="maxCurrent">the maximum permissible current in the application</param>
    /// <param name="maxRegenerativeCurrent">the maximum permissible generative current in the application</param>
    /// <param name="maxRegenerativeCurrentFromBrake">the maximum permissible generative current from the brake
    /// in the application</param>
    /// <param name="effectiveCurrent">the effective current on the motor</param>
    /// <param name="thermalTimeConstant">The time constant of the motor</param>
    /// <returns>the motor power</returns>
    public PowerDataOnMotor? CalculatePowerOnMotorWithMotorEfficiency(
        AllLoadsAtStage? loadsOnMotor,
        double motorEta,
        double? stallTorque = null,
        double? stallCurrent = null,
        double? strandResistance = null,
        IReadOnlyList<double> currentCourse = null,
        double maxCurrent = 0,
        double maxRegenerativeCurrent = 0,
        double maxRegenerativeCurrentFromBrake = 0,
        double effectiveCurrent = 0,
        double? thermalTimeConstant = null)
    {
        return this.CalculatePowerOnMotor(
            loadsOnMotor,
            motorEta,
            stallTorque,
            stallCurrent,
            strandResistance,
            currentCourse,
            maxCurrent,
            maxRegenerativeCurrent,
            maxRegenerativeCurrentFromBrake,
            effectiveCurrent,
            thermalTimeConstant);
    }

    internal (double Motoring, double Generating) GetMotoringAndGeneratingPowers(AllLoadsAtStage? loadsOnMotor)
    {
        var motoringPower = 0.0;
        var generatingPower = 0.0;

        // Empty when there are no load segments. In that case only the load-characteristics point
        // below contributes.
        var mechanicalPowers = this.GetMechanicalPowers(loadsOnMotor);

        // A load-characteristics record without a base point cancels the whole result, even when
        // segment powers exist, and returns zeros.
        if (loadsOnMotor?.LoadCharacteristics is not null)
        {
            var constantLoadPoints = GetConstantLoadPoints(loadsOnMotor.LoadCharacteristics);
            if (constantLoadPoints.MinimumLoadPoint is null)
            {
                return new(motoringPower, generatingPower);
            }

            // Only the minimum (base) point contributes. The overload point is not counted in
            // motoring or generating power.
            mechanicalPowers.Add(this.GetMecPower(constantLoadPoints));
        }

        motoringPower = GetMotoringPower(mechanicalPowers);
        generatingPower = GetGeneratingPower(mechanicalPowers);

        return new(motoringPower, generatingPower);
    }

    /// <summary>
    /// Calculates the average speed of the motor
    /// </summary>
    /// <param name="speed">the average speed</param>
    /// <returns>The angular speed</returns>
    protected abstract double GetSpeed(double speed);

    /// <summary>
    /// Gets the actual power of the motor, considering strand resistance
    /// </summary>
    /// <param name="currentAngularSpeed">average speed (angular)</param>
    /// <param name="currentTorque">The current torque of the motor</param>
    /// <param name="currentCurrent">The current of the motor</param>
    /// <param name="motorEta">The efficiency of the motor</param>
    /// <param name="stallTorque">The motor stall torque the <paramref name="strandResistance"/> is referred to</param>
    /// <param name="stallCurrent">The motor stall current the <paramref name="strandResistance"/> is referred to</param>
    /// <param name="strandResistance">The strand resistance per phase</param>
    /// <returns>the power that the motor has</returns>
    protected abstract double GetPower(
        double currentAngularSpeed,
        double currentTorque,
        double currentCurrent,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance);

    /// <summary>
    /// Calculates the power for the motor with the given efficiency
    /// </summary>
    /// <param name="power">the power that the motor needs</param>
    /// <param name="eta">the efficiency of the motor</param>
    /// <returns>the motor power</returns>
    protected static double CalculatePowerWithEfficiency(double power, double eta)
    {
        // A negative (generating) power is reduced by eta, while a positive (motoring) power is
        // increased. Example: with eta 0.9, a power of 900 becomes 1000 and a power of -900
        // becomes -810.
        return power < 0 ? power * eta : power / eta;
    }

    /// <summary>
    /// Calculates the mechanical power based on rpm and torque
    /// </summary>
    /// <param name="currentAngularSpeed">the speed of the motor</param>
    /// <param name="currentTorque">the torque of the motor</param>
    /// <returns>the mechanical power</returns>
    protected static double GetMechanicalPower(double currentAngularSpeed, double currentTorque)
    {
        return currentAngularSpeed * currentTorque;
    }

    /// <summary>
    /// Gets the load points with constant power to consider in mechanical power calculation
    /// </summary>
    /// <param name="loadCharacteristics">the load characteristics of the motor</param>
    /// <returns>The load points with the constant power</returns>
    private static (CurvePoint2D? MinimumLoadPoint, CurvePoint2D? MaximumLoadPoint) GetConstantLoadPoints(
        ILoadCharacteristics? loadCharacteristics)
    {
        if (loadCharacteristics is null)
        {
            return (null, null);
        }

        // base load distribution mode
        if (loadCharacteristics.IsSimpleSelection)
        {
            var basePoint = loadCharacteristics.AdditionalBaseloadPoints?.FirstOrDefault();
            var overPoint = loadCharacteristics.AdditionalOverloadPoints?.FirstOrDefault();
            return (basePoint, overPoint);
        }

        // presentable load distribution mode
        var baseLoadPoint =
            loadCharacteristics.RelevantBaseloadCurvePoints?
                .Union(loadCharacteristics.AdditionalBaseloadPoints ?? Enumerable.Empty<CurvePoint2D>())
                .OrderBy(p => p.X * p.Y)
                .LastOrDefault();

        var overLoadPoint =
            loadCharacteristics.RelevantOverloadCurvePoints?
                .Union(loadCharacteristics.AdditionalOverloadPoints ?? Enumerable.Empty<CurvePoint2D>())
                .OrderBy(p => p.X * p.Y)
                .LastOrDefault();

        return (baseLoadPoint, overLoadPoint);
    }

    /// <summary>
    /// Gets continuous mechanical power
    /// The continuous mechanical power is the absolute max sliding window mean mechanical power
    /// </summary>
    /// <param name="mechanicalPowers">The mechanical power values</param>
    /// <param name="thermalTimeConstant">Thermal time constant of the motor</param>
    /// <param name="deltaT">cycle time</param>
    /// <returns>The continuous mechanical power</returns>
    private static double GetContinuousMechanicalPowerforDCLinkCalculation(
    IEnumerable<double> mechanicalPowers,
    double thermalTimeConstant,
    double deltaT)
    {
        // Gives the largest absolute mean over a window of the thermal time constant, stepped by
        // the cycle's deltaT.
        return SlidingWindow.CalculateMaximumAbsoluteSlidingWindow(thermalTimeConstant, deltaT, mechanicalPowers.ToList());
    }

    private static double GetContinuousMechanicalPower(IEnumerable<double> mechanicalPowers)
    {
        // Throws on an empty sequence, so the caller gives 0 for an empty list instead.
        return mechanicalPowers.Average(x => Math.Abs(x));
    }

    /// <summary>
    /// Gets the motoring power
    /// </summary>
    /// <param name="mechanicalPowers">the mechanical power values</param>
    /// <returns>The motoring power</returns>
    private static double GetMotoringPower(IEnumerable<double> mechanicalPowers)
    {
        var motoringPowers = mechanicalPowers.Where(x => x >= 0).ToArray();
        // Zero power counts as motoring and lowers the average. An empty set gives 0 instead of
        // throwing.
        return motoringPowers.Any() ? motoringPowers.Average() : 0.0;
    }

    /// <summary>
    /// Gets the generating power
    /// </summary>
    /// <param name="mechanicalPowers">the mechanical power values</param>
    /// <returns>The generating power</returns>
    private static double GetGeneratingPower(IEnumerable<double> mechanicalPowers)
    {
        var generatingPowers = mechanicalPowers.Where(x => x < 0).ToArray();
        // Reported as a positive magnitude.
        return generatingPowers.Any() ? generatingPowers.Average(x => Math.Abs(x)) : 0.0;
    }

    private PowerDataOnMotor? CalculatePowerOnMotor(
        AllLoadsAtStage? loadsOnMotor,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance,
        IReadOnlyList<double> currentCourse,
        double maxCurrent,
        double maxRegenerativeCurrent,
        double maxRegenerativeCurrentFromBrake,
        double effectiveCurrent,
        double? thermalTimeConstant)
    {
        // Load-cycle data takes precedence over load characteristics. Null loads or empty data
        // lead to a null result.
        if (loadsOnMotor?.LoadCycleAtStage?.LoadSegments?.Any() == true ||
            loadsOnMotor?.LoadCycleAtStage?.LoadCycle4MaxValues?.LoadPoints4MaxValues?.Any() == true)
        {
            return this.CalculatePowerFromLoadCycle(
                loadsOnMotor,
                motorEta,
                stallTorque,
                stallCurrent,
                strandResistance,
                currentCourse,
                maxCurrent,
                maxRegenerativeCurrent,
                maxRegenerativeCurrentFromBrake,
                thermalTimeConstant);
        }

        if (loadsOnMotor?.LoadCharacteristics is not null)
        {
            return this.CalculatePowerFromLoadCharacteristics(
                loadsOnMotor.LoadCharacteristics,
                motorEta,
                stallTorque,
                stallCurrent,
                strandResistance,
                effectiveCurrent,
                maxCurrent);
        }

        return null;
    }

    private PowerDataOnMotor? CalculatePowerFromLoadCycle(
        AllLoadsAtStage loadsOnMotor,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance,
        IReadOnlyList<double> currentCourse,
        double maxCurrent,
        double maxRegenerativeCurrent,
        double maxRegenerativeCurrentFromBrake,
        double? thermalTimeConstant)
    {
        var motoringPower = this.GetPowerOnMotor(
                                loadsOnMotor,
                                currentCourse,
                                motorEta,
                                stallTorque,
                                stallCurrent,
                                strandResistance);
        var mechanicalPowers = this.GetMechanicalPowers(loadsOnMotor);

        var motoringLoadPointPower = this.GetPowerOnMotorLoadPoints(
                                         loadsOnMotor,
                                         motorEta,
                                         stallTorque,
                                         stallCurrent,
                                         strandResistance,
                                         maxCurrent,
                                         maxRegenerativeCurrent);

        var brakePeakPower = this.GetBrakePeakPower(
                                 loadsOnMotor,
                                 maxRegenerativeCurrentFromBrake,
                                 motorEta,
                                 stallTorque,
                                 stallCurrent,
                                 strandResistance);

        double continuousMechanicalPower;
        if (thermalTimeConstant != null)
        {
            // When a thermal time constant is given, the sliding-window maximum replaces the plain
            // average of absolute values.
            continuousMechanicalPower = GetContinuousMechanicalPowerforDCLinkCalculation(
                mechanicalPowers,
                thermalTimeConstant.Value,
                loadsOnMotor.LoadCycleAtStage.DeltaT);
        }
        else
        {
            // With no load segments but with load points for max values, there are no mechanical
            // powers and the continuous power is 0.
            continuousMechanicalPower = mechanicalPowers.Any() ? GetContinuousMechanicalPower(mechanicalPowers) : 0.0;
        }

        return new PowerDataOnMotor(
            motoringPower,
            motoringLoadPointPower,
            brakePeakPower,
            continuousMechanicalPower);
    }

    private List<double> GetPowerOnMotor(
        AllLoadsAtStage loadsOnMotor,
        IReadOnlyList<double> currentCourse,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance)
    {
        var powerValues = new List<double>();

        // The segment index is also used to pick the matching entry of currentCourse, so both
        // lists must stay in the same order.
        for (var i = 0; i < (loadsOnMotor.LoadCycleAtStage.LoadSegments?.Count ?? 0); i++)
        {
            var segment = loadsOnMotor.LoadCycleAtStage.LoadSegments[i];

            if (segment is not null)
            {
                // A missing or short current course gives 0 A for that segment.
                var current = currentCourse is null ? 0.0 : currentCourse.ElementAtOrDefault(i);
                var speed = this.GetSpeed(segment.AverageWorkSpeed);
                var segmentPower = this.GetPower(
                                       speed,
                                       segment.EffectiveWorkLoad,
                                       current,
                                       motorEta,
                                       stallTorque,
                                       stallCurrent,
                                       strandResistance);

                // Null segments are skipped, so from that point on the indexes of this list no
                // longer match the segment indexes.
                powerValues.Add(segmentPower);
            }
        }

        return powerValues;
    }

    private List<double> GetMechanicalPowers(AllLoadsAtStage? loadsOnMotor)
    {
        var mechanicalPowers = new List<double>();

        if (loadsOnMotor?.LoadCycleAtStage?.LoadSegments?.Any() != true)
        {
            return mechanicalPowers;
        }

        for (var i = 0; i < loadsOnMotor.LoadCycleAtStage.LoadSegments.Count; i++)
        {
            var segment = loadsOnMotor.LoadCycleAtStage.LoadSegments[i];

            if (segment is not null)
            {
                var currentMechanicalPower =
                    GetMechanicalPower(this.GetSpeed(segment.AverageWorkSpeed), segment.EffectiveWorkLoad);
                mechanicalPowers.Add(currentMechanicalPower);
            }
        }

        return mechanicalPowers;
    }

    private List<double> GetPowerOnMotorLoadPoints(
        AllLoadsAtStage loadsOnMotor,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance,
        double maxCurrent,
        double maxRegenerativeCurrent)
    {
        var powerOnMotorLoadPoints = new List<double>();
        for (var i = 0; i < (loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues?.LoadPoints4MaxValues?.Count ?? 0); i++)
        {
            var loadPoint = loadsOnMotor.LoadCycleAtStage.LoadCycle4MaxValues.LoadPoints4MaxValues[i];

            // Generating load points (negative torque) use the regenerative current limit. All
            // other load points use the motoring current limit.
            var currentForLoadPoint = Compare.Double.IsLower(loadPoint.WorkLoad, 0.0)
                ? maxRegenerativeCurrent
                : maxCurrent;

            var loadPointSpeed = this.GetSpeed(loadPoint.WorkSpeed);
            var loadPointPower =
                this.GetPower(
                    loadPointSpeed,
                    loadPoint.WorkLoad,
                    currentForLoadPoint,
                    motorEta,
                    stallTorque,
                    stallCurrent,
                    strandResistance);

            powerOnMotorLoadPoints.Add(loadPointPower);
        }

        return powerOnMotorLoadPoints;
    }

    private double GetBrakePeakPower(
        AllLoadsAtStage loadsOnMotor,
        double maxRegenerativeCurrentFromBrake,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance)
    {
        var result = 0.0;
        // Only evaluated when the braking ramp reports a positive peak power. A missing ramp gives
        // 0.
        if (Compare.Double.IsGreater(loadsOnMotor.ElectricalBrakingRamp?.PeakPower ?? 0.0, 0.0))
        {
            // Speed is negated so that braking load times negative speed yields generating
            // (negative) power.
            result = this.GetPower(-this.GetSpeed(loadsOnMotor.ElectricalBrakingRamp.LoadSpeed), loadsOnMotor.ElectricalBrakingRamp.BrakingLoad, maxRegenerativeCurrentFromBrake, motorEta, stallTorque, stallCurrent, strandResistance);
        }

        // Only a net feedback is returned, as a positive magnitude. A net draw gives 0.
        return Compare.Double.IsLower(result, 0.0) ? -result : 0.0;
    }

    private PowerDataOnMotor? CalculatePowerFromLoadCharacteristics(
        ILoadCharacteristics loadCharacteristicsOnMotor,
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance,
        double effectiveCurrent,
        double maxCurrent)
    {
        var relevantLoadPoints = GetConstantLoadPoints(loadCharacteristicsOnMotor);
        if (relevantLoadPoints.MinimumLoadPoint is null)
        {
            return null;
        }

        // Speed is converted once here, so the callee treats X as an already converted speed.
        var minSpeedAngularLoadPoint = new CurvePoint2D(
                                           this.GetSpeed(relevantLoadPoints.MinimumLoadPoint.X),
                                           relevantLoadPoints.MinimumLoadPoint.Y);
        CurvePoint2D? maxSpeedAngularLoadPoint = null;
        if (relevantLoadPoints.MaximumLoadPoint is not null)
        {
            maxSpeedAngularLoadPoint = new CurvePoint2D(
                                           this.GetSpeed(relevantLoadPoints.MaximumLoadPoint.X),
                                           relevantLoadPoints.MaximumLoadPoint.Y);
        }

        return this.CalculatePower4PointsWithAngularSpeed(
                    motorEta,
                    stallTorque,
                    stallCurrent,
                    strandResistance,
                    effectiveCurrent,
                    maxCurrent,
                    (minSpeedAngularLoadPoint, maxSpeedAngularLoadPoint));
    }

    private double GetMecPower((CurvePoint2D? MinimumLoadPoint, CurvePoint2D? MaximumLoadPoint) relevantLoadPoints)
    {
        // Callers must check MinimumLoadPoint first. This method dereferences it without a null
        // check.
        var relevantSpeed = relevantLoadPoints.MinimumLoadPoint!.X;
        var relevantTorque = relevantLoadPoints.MinimumLoadPoint.Y;
        var relevantAngularSpeed = this.GetSpeed(relevantSpeed);
        return GetMechanicalPower(relevantAngularSpeed, relevantTorque);
    }

    private PowerDataOnMotor CalculatePower4PointsWithAngularSpeed(
        double motorEta,
        double? stallTorque,
        double? stallCurrent,
        double? strandResistance,
        double effectiveCurrent,
        double maxCurrent,
        (CurvePoint2D? MinimumLoadPoint, CurvePoint2D? MaximumLoadPoint) relevantLoadPoints)
    {
        var relevantAngularSpeed = relevantLoadPoints.MinimumLoadPoint!.X;
        var relevantTorque = relevantLoadPoints.MinimumLoadPoint.Y;

        var power = this.GetPower(
                        relevantAngularSpeed,
                        relevantTorque,
                        effectiveCurrent,
                        motorEta,
                        stallTorque,
                        stallCurrent,
                        strandResistance);

        var mechanicalPower = GetMechanicalPower(relevantAngularSpeed, relevantTorque);

        var motoringLoadPointPower = new List<double>();
        var mechanicalPowerList = new List<double>();

        // A constant operating point is expanded into 2048 identical samples, so it has the shape
        // of a load-cycle result.
        for (var i = 0; i < 2048; i++)
        {
            motoringLoadPointPower.Add(power);
            mechanicalPowerList.Add(mechanicalPower);
        }

        var brakePeakPowerList = new List<double>();

        if (relevantLoadPoints.MaximumLoadPoint is not null)
        {
            var brakeSpeedAngular = relevantLoadPoints.MaximumLoadPoint.X;

            var brakeTorque = relevantLoadPoints.MaximumLoadPoint.Y;

            var brakePower = this.GetPower(
                                 brakeSpeedAngular,
                                 brakeTorque,
                                 maxCurrent,
                                 motorEta,
                                 stallTorque,
                                 stallCurrent,
                                 strandResistance);

            // The larger of the overload power and the base power is kept as the brake peak, so it
            // is never below the base-point power.
            brakePeakPowerList.Add(Compare.Double.IsGreater(brakePower, power) ? brakePower : power);
        }
        else
        {
            brakePeakPowerList.Add(power);
        }

        var continuousMechanicalPower = GetContinuousMechanicalPower(mechanicalPowerList);

        // The argument order differs from the load-cycle path: load-point powers go first, then
        // the brake list, then a scalar of 0.0.
        return new PowerDataOnMotor(
            motoringLoadPointPower,
            brakePeakPowerList,
            0.0,
            continuousMechanicalPower);
    }
}
