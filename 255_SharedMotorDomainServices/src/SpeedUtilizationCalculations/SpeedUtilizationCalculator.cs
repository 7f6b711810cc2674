/*
 * Estimates how much of the reachable speed the load points use once the cable's voltage drop has
 * lowered the motor terminal voltage. GetSpeedUtilization calculates a current for each load point
 * and turns each current into a voltage drop across the cable. It then builds a maximum curve for
 * each reduced voltage and divides each point's speed by the speed that curve allows at its
 * torque. The largest ratio is returned as a percentage, and null signals that a curve or speed
 * lookup failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainServices.SpeedUtilizationCalculations;

public class SpeedUtilizationCalculator : ISpeedUtilizationCalculator
{
    private double PowerCableLength { get; }
    private double ResistancePerMeter { get; }
    
    private double TerminalVoltage { get; }
    
    private IMotorCurveDataContent MotorCurveData { get; }
    private MotorTechnology MotorTechnology { get; }
    private double MaxSpeed { get; }
    /// <summary>
    /// Added once to the length-based cable resistance.
    /// </summary>
    private readonly double _resistanceReserve4Connectors = 0.06; //Ohm

    public SpeedUtilizationCalculator(double powerCableLength, double resistancePerMeter,
        double terminalVoltage, IMotorCurveDataContent motorCurveData,
        MotorTechnology motorTechnology,double maxSpeed)
    {
        
        PowerCableLength = powerCableLength;
        ResistancePerMeter = resistancePerMeter;
        TerminalVoltage = terminalVoltage;
        MotorCurveData = motorCurveData;
        MotorTechnology = motorTechnology;
        MaxSpeed = maxSpeed;
    }

    public double GetCableResistance()
    {
        // Example: 5 m at 0.01 Ohm/m gives 5 * 0.01 * 2 + 0.06 = 0.16 Ohm.
        return PowerCableLength * ResistancePerMeter * 2 + _resistanceReserve4Connectors;
    }

    public double? GetSpeedUtilization(ICurrentCalculatorForOneSegment currentCalculator, AllLoadsAtStage loadsOnMotor)
    {
        // Missing loads or no relevant load points give 0.0, not null.
        var relevantLoadPoints = loadsOnMotor?.GetRelevantLoadPoints4SpeedUtilization();
        if (relevantLoadPoints == null || relevantLoadPoints.Count == 0)
        {
            return 0.0;
        }
        var currentsAtLoadPoints = CurrentCalculator.CalculateCurrents4LoadPoints(relevantLoadPoints,
            currentCalculator);

        var voltageDrops4CurrentsAtLoadPoints = CalculateVoltageDrops4Currents(currentsAtLoadPoints);
        var maxCurves4TerminalVoltage =
            CalculateMaxCurves4VoltageDrops(voltageDrops4CurrentsAtLoadPoints);
        // A mismatch happens when CalculateMaxCurves4VoltageDrops returns an empty list because
        // some voltage was not positive or no curve builder was created.
        if (maxCurves4TerminalVoltage.Count != relevantLoadPoints.Count)
        {
            return null;
        }
        var maxSpeedUtilization = 0.0;
        for (var i = 0; i < relevantLoadPoints.Count; i++)
        {
            var maxCurve = maxCurves4TerminalVoltage[i];
            // Speed is taken as an absolute value, while the torque keeps its sign for the curve
            // lookup.
            var speed = Math.Abs(relevantLoadPoints[i].Item1.X);
            var torque = relevantLoadPoints[i].Item1.Y;
            var speedUtilization4OneLoadPoint = GetSpeedUtilization4OneLoadPoint(speed, torque, maxCurve);
            if (!speedUtilization4OneLoadPoint.HasValue)
            {
                return null;
            }
            if (Double.IsGreater(speedUtilization4OneLoadPoint.Value, maxSpeedUtilization))
            {
                maxSpeedUtilization = speedUtilization4OneLoadPoint.Value;
            }
        }

        // Converts the ratio to percent, e.g. 0.8 becomes 80.
        return maxSpeedUtilization * 100;
    }

    /// <summary>
    /// When the torque is at or above the curve's minimum torque, the limit is the highest speed at
    /// which the curve reaches that torque; otherwise the configured MaxSpeed is the limit.
    /// Example: speed 1500 and curve speeds 2000 and 3000 give 1500 / 3000 = 0.5.
    /// </summary>
    internal double? GetSpeedUtilization4OneLoadPoint(double speed, double torque, ICurve2DAccessor maxCurve)
    {
        double maxSpeed = MaxSpeed;
        if (Double.IsGreaterOrEqual(torque, maxCurve.GetMinY()))
        {
            (bool xFromYValid, IReadOnlyList<double> maxSpeeds) =
                maxCurve.GetXFromY(torque);
            if (!xFromYValid)
            {
                return null;
            }
            maxSpeed = maxSpeeds.Max();
        }

        return speed / maxSpeed;
    }

    /// <summary>
    /// Builds one curve per voltage drop, in the same order, each spanning speeds from 0 to
    /// MaxSpeed. A non-positive remaining voltage or a missing builder abandons the whole list and
    /// returns an empty one.
    /// </summary>
    internal List<ICurve2DAccessor> CalculateMaxCurves4VoltageDrops(IEnumerable<double> voltageDrops)
    {
        var curves = new List<ICurve2DAccessor>();

        foreach (var voltageDrop in voltageDrops)
        {
            var voltage = TerminalVoltage - voltageDrop;
            if (Double.IsLowerOrEqual(voltage, 0))
            {
                return new List<ICurve2DAccessor>();
            }
            var curveBuilder =
                new CurveBuilderFactory().Create4MaxExtraLowVoltage(MotorCurveData, MotorTechnology,
                    MotorCurveData.HasSecondaryCurveData(), voltage);
            if (curveBuilder == null)
            {
                return new List<ICurve2DAccessor>();
            }
            var curve = curveBuilder.Build(0, MaxSpeed);
            curves.Add(curve);
        }

        return curves;
    }

    /// <summary>
    /// Each drop is current times total cable resistance, e.g. 10 A * 0.16 Ohm = 1.6 V.
    /// </summary>
    internal List<double> CalculateVoltageDrops4Currents(IEnumerable<double> currents)
    {
        var cableResistance = GetCableResistance();
        return currents.Select(current => current * cableResistance).ToList();
    }
}
