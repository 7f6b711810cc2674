/*
 * Builds staircase ramp-up and ramp-down curves by splitting the range between zero and a maximum
 * speed into SpeedResolution equal steps. At each step the torque calculator gives the available
 * torque and the time calculator gives the step time. The time is accumulated, and speed/time,
 * speed/torque, acceleration-torque and time/power points are recorded. When a transmission chain
 * is set, each step also passes through it to build output-side curves. Ramp up writes straight
 * into curves in ascending speed, while ramp down collects points in descending order and reverses
 * them at the end.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Siemens.Sizer.Significance.Compare;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.RampUp;

internal class RampUpProfileCalculator
{
    /// <summary>
    /// Number of equal speed steps each phase is split into; for a maximum of 1500 the step is 1500
    /// / 200 = 7.5, giving points at 0, 7.5, …, 1500. It is read at the start of each phase, so it
    /// must be set before CalculateRampUpProfile is called.
    /// </summary>
    public int SpeedResolution = 200;

    /// <summary>
    /// The transmission chain may be passed as null; every use checks for it, and without one no
    /// gearbox points are added, so the gearbox curves come back null.
    /// </summary>
    public RampUpProfileCalculator(IRampUpTorqueCalculator rampUpTorqueCalculator,
        IRampUpTimeCalculator rampUpTimeCalculator, ITransmissionChain transmissionChain)
    {
        RampUpTorqueCalculator = rampUpTorqueCalculator;
        RampUpTimeCalculator = rampUpTimeCalculator;
        TransmissionChain = transmissionChain;
    }

    private IRampUpTorqueCalculator RampUpTorqueCalculator { get; }

    private IRampUpTimeCalculator RampUpTimeCalculator { get; }

    /// <summary>
    /// Null means there is no gearbox; both point-adding methods and CalculateRampUpProfile branch
    /// on this.
    /// </summary>
    private ITransmissionChain TransmissionChain { get; }

    /// <summary>
    /// Creates internal ramp up and ramp down curves. Curves are calculated with motor time and torque limits and are converted to gearbox, if available.
    /// </summary>
    public (RampUpCurves? RampUpProfileCurves, RampUpCurves? RampDownProfileCurves) CalculateRampUpProfile(
        double maxRampUpSpeed)
    {
        // Both phases are computed independently over the same speed range; either may come back
        // with all curves null if a torque or time lookup failed.
        var rampUpSet = CalculateRampUpCurves(maxRampUpSpeed);
        var rampDownSet = CalculateRampDownCurves(maxRampUpSpeed);

        // The first returned element gathers the motor-side curves of both phases and the second
        // the gearbox-side curves, so each RampUpCurves holds ramp up and ramp down together.
        var motorCurvesSet = new RampUpCurves(rampUpSet.TorqueCurve, rampDownSet.TorqueCurve, rampUpSet.TimeCurve,
            rampDownSet.TimeCurve, rampUpSet.PowerCurve, rampDownSet.PowerCurve, rampUpSet.AccelerationTorqueCurve,
            rampDownSet.AccelerationTorqueCurve);

        // No separate gearbox power curve is computed; the motor power curves are reused here when
        // a transmission chain exists, and null is passed otherwise.
        var gearboxCurvesSet = new RampUpCurves(rampUpSet.TorqueCurveGearbox, rampDownSet.TorqueCurveGearbox,
            rampUpSet.TimeCurveGearbox, rampDownSet.TimeCurveGearbox,
            TransmissionChain is null ? null : rampUpSet.PowerCurve, TransmissionChain is null ? null : rampDownSet.PowerCurve,
            rampUpSet.AccelerationTorqueCurveGearbox, rampDownSet.AccelerationTorqueCurveGearbox);


        return (motorCurvesSet, gearboxCurvesSet);
    }

    /// <summary>
    /// Calculates ramp up curves from 0 to maxRampUpSpeed.
    /// Curves are calculated with motor time and torque limits.
    /// If transmission chain is present gearbox curves are calculated as well with respect to the acceleration/deceleration limit.
    /// </summary>
    internal RampUpOrDownSingleCurveSet CalculateRampUpCurves(double maxRampUpSpeed)
    {
        // currentSpeed is the upper end of the step being computed and lastSpeed its lower end;
        // both start at 0, so the first pass is a zero-width step that seeds the time curve with
        // its first point at zero cumulated time.
        double currentSpeed = 0;
        double lastSpeed = 0;

        // Seven empty curves; the gearbox ones are turned into null at the end if nothing was
        // added to them.
        RampUpOrDownSingleCurveSet curveSet = new(new Curve2D(), new Curve2D(), new Curve2D(),
            new Curve2D(), new Curve2D(), new Curve2D(), new Curve2D());

        // A max speed of 0 makes the step 0 and the loop below runs only once; a negative max
        // speed skips the loop entirely.
        double speedDiff = maxRampUpSpeed / SpeedResolution;
        var rampUpTimeCumulated = 0.0;

        // Stepping stops once currentSpeed passes maxRampUpSpeed as judged by Compare.Double; the
        // block after the loop covers any remainder.
        while (Compare.Double.IsLowerOrEqual(currentSpeed, maxRampUpSpeed))
        {
            // Torque is evaluated at the upper speed of the step and held across the whole step,
            // which is what makes the torque curves staircases.
            var availableRampUpTorque = RampUpTorqueCalculator.GetAvailableRampUpTorque(currentSpeed);
            if (availableRampUpTorque is null)
            {
                // A failed lookup discards every point gathered so far; callers get all seven
                // curves as null rather than a partial ramp.
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            // The second value is passed on as decelTorque and plotted on the acceleration torque
            // curves; RampUpTimeCalculator returns there the available torque minus counter
            // torque, e.g. 50 Nm available and 10 Nm counter torque give 40 Nm.
            var (rampUpTime, counterTorque) =
                RampUpTimeCalculator.CalculateRampUpTime(lastSpeed, currentSpeed, availableRampUpTorque!.Value);
            if (rampUpTime is null)
            {
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            // The running total makes the time curve hold the cumulated time needed to reach each
            // speed from standstill.
            rampUpTimeCumulated += rampUpTime!.Value;
            AddPointToRampUpCurves(rampUpTime.Value, rampUpTimeCumulated, currentSpeed, speedDiff,
                availableRampUpTorque.Value, counterTorque, curveSet);

            lastSpeed = currentSpeed;
            currentSpeed += speedDiff;
            // With a zero step currentSpeed would never grow, so the loop is left after its single
            // pass.
            if (Compare.Double.IsEqual(speedDiff, 0))
            {
                break;
            }
        }

        // If the repeated additions of speedDiff left the last computed speed short of
        // maxRampUpSpeed, one more step of width maxRampUpSpeed - lastSpeed closes the ramp at the
        // maximum.
        if (!Compare.Double.IsEqual(lastSpeed, maxRampUpSpeed))
        {
            var availableRampUpTorque = RampUpTorqueCalculator.GetAvailableRampUpTorque(maxRampUpSpeed);
            if (availableRampUpTorque is null)
            {
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            var (rampUpTime, counterTorque) =
                RampUpTimeCalculator.CalculateRampUpTime(lastSpeed, maxRampUpSpeed, availableRampUpTorque!.Value);
            if (rampUpTime is null)
            {
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            rampUpTimeCumulated += rampUpTime!.Value;
            AddPointToRampUpCurves(rampUpTime.Value, rampUpTimeCumulated, maxRampUpSpeed,
                maxRampUpSpeed - lastSpeed, availableRampUpTorque.Value, counterTorque, curveSet);
        }

        // Motor curves are returned as built even if empty; gearbox curves with no points become
        // null, so callers can test for gearbox results by null.
        return new RampUpOrDownSingleCurveSet(curveSet.TimeCurve, curveSet.TorqueCurve,
            curveSet.AccelerationTorqueCurve, curveSet.PowerCurve,
            curveSet.TimeCurveGearbox?.GetPointCount() > 0 ? curveSet.TimeCurveGearbox : null,
            curveSet.TorqueCurveGearbox?.GetPointCount() > 0 ? curveSet.TorqueCurveGearbox : null,
            curveSet.AccelerationTorqueCurveGearbox?.GetPointCount() > 0
                ? curveSet.AccelerationTorqueCurveGearbox
                : null);
    }

    /// <summary>
    /// Calculates ramp down curves from maxRampUpSpeed to 0.
    /// Curves are calculated with motor time and torque limits.
    /// If transmission chain is present gearbox curves are calculated as well with respect to the acceleration/deceleration limit.
    /// </summary>
    internal RampUpOrDownSingleCurveSet CalculateRampDownCurves(double maxRampUpSpeed)
    {
        // Mirrors the ramp up: both start at the maximum, so the first pass is a zero-width step
        // at full speed, and currentSpeed then drops by speedDiff each pass.
        double currentSpeed = maxRampUpSpeed;
        double lastSpeed = maxRampUpSpeed;

        // Points are gathered into lists in descending speed order and reversed at the end; the
        // power curve is a Curve2D from the start because its X, the cumulated time, already grows
        // step by step.
        RampUpOrDownSinglePointsSet gearboxPointsSet = new(new List<CurvePoint2D>(),
            new List<CurvePoint2D>(),
            new List<CurvePoint2D>(),
            new Curve2D(), new List<CurvePoint2D>(), new List<CurvePoint2D>(), new List<CurvePoint2D>());

        double speedDiff = maxRampUpSpeed / SpeedResolution;

        var rampDownTimeCumulated = 0.0;

        // The step that drives currentSpeed below zero ends the loop, leaving lastSpeed at the
        // last speed that was not below zero.
        while (Compare.Double.IsGreaterOrEqual(currentSpeed, 0))
        {
            // Braking torque is taken at lastSpeed, the higher speed of the step, so both phases
            // use the torque at the upper end of each step.
            var maxAvailableRampDownTorque = RampUpTorqueCalculator.GetAvailableRampDownTorque(lastSpeed);
            if (maxAvailableRampDownTorque is null)
            {
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            // With RampUpTimeCalculator, counter torque at currentSpeed is added to the braking
            // torque, and the speed difference is taken as an absolute value.
            var (rampDownTime, counterTorque) =
                RampUpTimeCalculator.CalculateRampDownTime(lastSpeed, currentSpeed,
                    maxAvailableRampDownTorque!.Value);
            if (rampDownTime is null)
            {
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            rampDownTimeCumulated += rampDownTime!.Value;

            // Both ends of the step are passed in, because AddPointToRampDownCurves takes the
            // previous speed from its argument rather than reading it back from the time points.
            AddPointToRampDownCurves(rampDownTime.Value, rampDownTimeCumulated, currentSpeed, lastSpeed, speedDiff,
                maxAvailableRampDownTorque.Value, counterTorque, gearboxPointsSet);
            lastSpeed = currentSpeed;
            currentSpeed -= speedDiff;
            if (Compare.Double.IsEqual(speedDiff, 0))
            {
                break;
            }
        }


        // Closes the ramp at zero when stepping stopped short of it; the braking torque is again
        // looked up at the higher speed lastSpeed.
        if (!Compare.Double.IsEqual(lastSpeed, 0))
        {
            var maxAvailableRampDownTorque = RampUpTorqueCalculator.GetAvailableRampDownTorque(lastSpeed);
            if (maxAvailableRampDownTorque is null)
            {
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            var (rampDownTime, counterTorque) = RampUpTimeCalculator.CalculateRampDownTime(lastSpeed, 0,
                maxAvailableRampDownTorque!.Value);
            if (rampDownTime is null)
            {
                return new RampUpOrDownSingleCurveSet(null, null, null, null, null, null, null);
            }

            rampDownTimeCumulated += rampDownTime!.Value;
            // Here lastSpeed is passed as the step's current speed and 0 as its last speed, with
            // lastSpeed as the step width; AddPointToRampDownCurves then sees a last speed of zero
            // and anchors the gearbox step at zero output speed.
            AddPointToRampDownCurves(rampDownTime.Value, rampDownTimeCumulated, lastSpeed, 0, lastSpeed,
                maxAvailableRampDownTorque.Value, counterTorque, gearboxPointsSet);
        }

        // Reversal turns the descending lists into curves ascending in speed.
        return BuildRampDownCurvesFromPointsSet(gearboxPointsSet);
    }

    /// <summary>
    /// Stores values in to the curve set. 
    /// </summary>
    private void AddPointToRampUpCurves(double rampUpTime, double rampUpTimeCumulated, double currentSpeed,
        double speedDiff, double torque, double decelTorque, RampUpOrDownSingleCurveSet curveSet)
    {
        // Both outputs stay null when there is no transmission chain or when the chain returns
        // null for a step.
        ValuesToTransmit? gearboxAccelerationCurvePoints = null;
        ValuesToTransmit? gearboxDecelerationCurvePoints = null;
        bool hasGearbox = false;
        if (TransmissionChain is not null)
        {
            hasGearbox = true;
            double gearboxAccelerationPoint = 0;
            // A zero-time step, such as the first zero-width one, has no defined acceleration; the
            // chain is still called with acceleration 0 so its output speed seeds the gearbox time
            // curve, but hasGearbox turns false and no gearbox torque step is drawn.
            if (Compare.Double.IsEqual(rampUpTime, 0))
            {
                hasGearbox = false;
            }
            else
            {
                // Mean acceleration over the step, e.g. a step of 7.5 covered in 0.015 gives 7.5 /
                // 0.015 = 500.
                gearboxAccelerationPoint = speedDiff / rampUpTime;
            }

            gearboxAccelerationCurvePoints =
                TransmissionChain.CalculateOutput(
                    new ValuesToTransmit(currentSpeed, torque, gearboxAccelerationPoint, OperationMode.Motoring));
            // The same speed and acceleration are sent again with decelTorque to get the
            // output-side counterpart of the acceleration torque.
            gearboxDecelerationCurvePoints = TransmissionChain.CalculateOutput(
                new ValuesToTransmit(currentSpeed, decelTorque, gearboxAccelerationPoint,
                    OperationMode.Motoring));
        }

        curveSet.TimeCurve?.AddPoint(new CurvePoint2D(currentSpeed, rampUpTimeCumulated));

        // Power points use cumulated time as X, not speed, with power computed from the step's
        // upper speed and its available torque.
        curveSet.PowerCurve?.AddPoint(rampUpTimeCumulated, SZMath.PowerFromTorque(currentSpeed, torque));

        if (gearboxAccelerationCurvePoints is not null)
        {
            curveSet.TimeCurveGearbox?.AddPoint(new CurvePoint2D(gearboxAccelerationCurvePoints.Speed,
                rampUpTimeCumulated));
        }

        // The first point only fixes the starting speed; a torque step needs the previous speed,
        // which is read back from the time curve.
        if (curveSet.TimeCurve?.GetPointCount() <= 1)
        {
            return;
        }

        var oldPoints = curveSet.TimeCurve!.GetPoints();
        // The second-to-last time point is the previous step's speed, since the current point was
        // just appended.
        var lastSpeed = oldPoints[oldPoints.Count - 2].X;

        // Each step adds two points at the same torque, from the previous to the current speed,
        // e.g. (0, 50) and (7.5, 50), so consecutive steps form a staircase with a vertical jump
        // at each shared speed.
        curveSet.TorqueCurve?.AddPoint(new CurvePoint2D(lastSpeed, torque));
        curveSet.TorqueCurve?.AddPoint(new CurvePoint2D(currentSpeed, torque));

        curveSet.AccelerationTorqueCurve?.AddPoint(new CurvePoint2D(lastSpeed, decelTorque));
        curveSet.AccelerationTorqueCurve?.AddPoint(new CurvePoint2D(currentSpeed, decelTorque));

        if (hasGearbox && curveSet.TimeCurveGearbox?.GetPointCount() >= 2)
        {
            // hasGearbox is false on the first, zero time step, so from the second step on the
            // gearbox time curve holds the current and previous points, unless a step gave no
            // gearbox output.
            var oldPointsGearbox = curveSet.TimeCurveGearbox!.GetPoints();
            var lastSpeedGearbox = oldPointsGearbox[oldPointsGearbox.Count - 2].X;

            if (gearboxAccelerationCurvePoints is not null)
            {
                curveSet.TorqueCurveGearbox?.AddPoint(new CurvePoint2D(lastSpeedGearbox,
                    gearboxAccelerationCurvePoints.Torque));
                curveSet.TorqueCurveGearbox?.AddPoint(new CurvePoint2D(gearboxAccelerationCurvePoints.Speed,
                    gearboxAccelerationCurvePoints.Torque));
            }

            if (gearboxDecelerationCurvePoints is not null)
            {
                curveSet.AccelerationTorqueCurveGearbox?.AddPoint(new CurvePoint2D(lastSpeedGearbox,
                    gearboxDecelerationCurvePoints!.Torque));
                curveSet.AccelerationTorqueCurveGearbox?.AddPoint(new CurvePoint2D(gearboxDecelerationCurvePoints!.Speed,
                    gearboxDecelerationCurvePoints!.Torque));
            }
        }
    }

    /// <summary>
    /// Stores values in to the points collections. 
    /// </summary>
    private void AddPointToRampDownCurves(double rampDownTime, double rampDownTimeCumulated, double currentSpeed,
        double lastSpeed, double speedDiff, double torque, double decelTorque,
        RampUpOrDownSinglePointsSet pointsSet)
    {
        ValuesToTransmit? gearboxAccelerationCurvePoints = null;
        ValuesToTransmit? gearboxDecelerationCurvePoints = null;
        bool hasGearbox = false;
        if (TransmissionChain is not null)
        {
            hasGearbox = true;
            double gearboxAccelerationPoint = 0;
            // As in the ramp up, a zero-time step gets acceleration 0 and no gearbox torque step,
            // though its output speed is still recorded.
            if (Compare.Double.IsEqual(rampDownTime, 0))
            {
                hasGearbox = false;
            }
            else
            {
                gearboxAccelerationPoint = speedDiff / rampDownTime;
            }

            // Braking goes through CalculateOutputForBraking in regenerative mode, while the ramp
            // up uses CalculateOutput in motoring mode.
            gearboxAccelerationCurvePoints = TransmissionChain.CalculateOutputForBraking(new ValuesToTransmit(currentSpeed, torque, gearboxAccelerationPoint, OperationMode.Regenerative));
            gearboxDecelerationCurvePoints = TransmissionChain.CalculateOutputForBraking(new ValuesToTransmit(currentSpeed, decelTorque, gearboxAccelerationPoint, OperationMode.Regenerative));
        }

        // Appended in descending speed order; BuildRampDownCurvesFromPointsSet reverses the list.
        pointsSet.TimePoints?.Add(new CurvePoint2D(currentSpeed, rampDownTimeCumulated));

        // Power is taken at lastSpeed, the step's higher speed, where the braking torque was
        // looked up.
        pointsSet.PowerCurve?.AddPoint(rampDownTimeCumulated, SZMath.PowerFromTorque(lastSpeed, torque));

        if (gearboxAccelerationCurvePoints is not null)
        {
            pointsSet.TimePointsGearbox?.Add(new CurvePoint2D(gearboxAccelerationCurvePoints.Speed,
                rampDownTimeCumulated));
        }

        // The first point only fixes the starting speed at the maximum; torque steps start from
        // the second point.
        if (pointsSet.TimePoints?.Count <= 1)
        {
            return;
        }

        // Each pair runs from the higher to the lower speed; after reversal it reads lower to
        // higher like the ramp-up staircase.
        pointsSet.TorquePoints?.Add(new CurvePoint2D(lastSpeed, torque));
        pointsSet.TorquePoints?.Add(new CurvePoint2D(currentSpeed, torque));

        pointsSet.AccelerationTorquePoints?.Add(new CurvePoint2D(lastSpeed, decelTorque));
        pointsSet.AccelerationTorquePoints?.Add(new CurvePoint2D(currentSpeed, decelTorque));

        if (hasGearbox)
        {
            if (pointsSet.TimePointsGearbox?.Count >= 2)
            {
                var oldPointsGearbox = pointsSet.TimePointsGearbox;
                var lastSpeedGearbox = oldPointsGearbox[oldPointsGearbox.Count - 2].X;
                // When the step ends at zero speed, as in the closing call after the loop, the
                // gearbox step starts at zero output speed instead of the previous gearbox time
                // point.
                if (Compare.Double.IsEqual(lastSpeed, 0))
                {
                    lastSpeedGearbox = 0;
                }

                if (gearboxAccelerationCurvePoints is not null)
                {
                    pointsSet.TorquePointsGearbox?.Add(new CurvePoint2D(lastSpeedGearbox,
                        gearboxAccelerationCurvePoints.Torque));
                    pointsSet.TorquePointsGearbox?.Add(new CurvePoint2D(gearboxAccelerationCurvePoints.Speed,
                        gearboxAccelerationCurvePoints.Torque));
                }

                if (gearboxDecelerationCurvePoints is not null)
                {
                    pointsSet.AccelerationTorquePointsGearbox?.Add(new CurvePoint2D(lastSpeedGearbox,
                        gearboxDecelerationCurvePoints!.Torque));
                    pointsSet.AccelerationTorquePointsGearbox?.Add(new CurvePoint2D(gearboxDecelerationCurvePoints!.Speed,
                        gearboxDecelerationCurvePoints!.Torque));
                }
            }
        }
    }

    /// <summary>
    /// Constructs ramp down curves from collection of points. 
    /// </summary>
    private static RampUpOrDownSingleCurveSet BuildRampDownCurvesFromPointsSet(RampUpOrDownSinglePointsSet pointsSet)
    {
        // Each list is copied back to front, turning the descending collection order into
        // ascending curves; capacities are preset to the list sizes.
        Curve2D? timeCurve = null;
        if (pointsSet.TimePoints is not null)
        {
            timeCurve = new Curve2D(pointsSet.TimePoints.Count);
            for (int i = pointsSet.TimePoints.Count; i > 0; i--)
            {
                timeCurve.AddPoint(pointsSet.TimePoints[i - 1]);
            }
        }

        Curve2D? torqueCurve = null;
        Curve2D? accelCurve = null;
        // Torque and acceleration torque points are always appended in pairs, so one index walks
        // both lists.
        if (pointsSet.TorquePoints is not null && pointsSet.AccelerationTorquePoints is not null)
        {
            torqueCurve = new Curve2D(pointsSet.TorquePoints.Count);
            accelCurve = new Curve2D(pointsSet.AccelerationTorquePoints.Count);
            for (int i = pointsSet.TorquePoints.Count; i > 0; i--)
            {
                torqueCurve.AddPoint(pointsSet.TorquePoints[i - 1]);
                accelCurve.AddPoint(pointsSet.AccelerationTorquePoints[i - 1]);
            }
        }

        Curve2D? timeCurveGearbox = null;
        // Empty gearbox lists, as when there is no transmission chain, yield null curves, while
        // the motor curves are built even when empty.
        if (pointsSet.TimePointsGearbox is not null && pointsSet.TimePointsGearbox.Count > 0)
        {
            timeCurveGearbox = new Curve2D(pointsSet.TimePointsGearbox.Count);
            for (int i = pointsSet.TimePointsGearbox.Count; i > 0; i--)
            {
                timeCurveGearbox.AddPoint(pointsSet.TimePointsGearbox[i - 1]);
            }
        }

        Curve2D? torqueCurveGearbox = null;
        Curve2D? negTorqueCurveGearbox = null;
        if (pointsSet.TorquePointsGearbox is not null && pointsSet.AccelerationTorquePointsGearbox is not null &&
            pointsSet.TorquePointsGearbox.Count > 0)
        {
            torqueCurveGearbox = new Curve2D(pointsSet.TorquePointsGearbox.Count);
            negTorqueCurveGearbox = new Curve2D(pointsSet.AccelerationTorquePointsGearbox.Count);
            for (int i = pointsSet.TorquePointsGearbox.Count; i > 0; i--)
            {
                torqueCurveGearbox.AddPoint(pointsSet.TorquePointsGearbox[i - 1]);
                negTorqueCurveGearbox.AddPoint(pointsSet.AccelerationTorquePointsGearbox[i - 1]);
            }
        }

        // The power curve is passed through unchanged because it was built in ascending time
        // order.
        return new RampUpOrDownSingleCurveSet(timeCurve, torqueCurve, accelCurve, pointsSet.PowerCurve,
            timeCurveGearbox, torqueCurveGearbox, negTorqueCurveGearbox);
    }

    /// <summary>
    /// Set of curves for single motion phase - accel or deccel
    /// </summary>
    internal class RampUpOrDownSingleCurveSet
    {
        /// <summary>
        /// Plain holder for one phase; an instance with all seven curves null is how this
        /// calculator reports that a phase could not be computed. The calculator fills PowerCurve
        /// with cumulated time as X.
        /// </summary>
        public RampUpOrDownSingleCurveSet(Curve2D? timeCurve, Curve2D? torqueCurve, Curve2D? accelerationTorqueCurve,
            Curve2D? powerCurve, Curve2D? timeCurveGearbox, Curve2D? torqueCurveGearbox,
            Curve2D? accelerationTorqueCurveGearbox)
        {
            TimeCurve = timeCurve;
            TorqueCurve = torqueCurve;
            AccelerationTorqueCurve = accelerationTorqueCurve;
            PowerCurve = powerCurve;
            TimeCurveGearbox = timeCurveGearbox;
            TorqueCurveGearbox = torqueCurveGearbox;
            AccelerationTorqueCurveGearbox = accelerationTorqueCurveGearbox;
        }

        /// <summary>
        /// Curve with speed on x-axis and time on y-axis.
        /// </summary>
        public Curve2D? TimeCurve { get; }

        /// <summary>
        /// Curve with speed on x-axis and torque on y-axis.
        /// </summary>
        public Curve2D? TorqueCurve { get; }

        /// <summary>
        /// Curve with speed on x-axis and torque on y-axis which describes force needed to accelerate  and decelerate motor and load.
        /// </summary>
        public Curve2D? AccelerationTorqueCurve { get; }

        /// <summary>
        /// Curve with speed on x-axis and power on y-axis.
        /// </summary>
        public Curve2D? PowerCurve { get; }

        /// <summary>
        /// Curve with gearbox speed on x-axis and time on y-axis. Can be null if there is no gearbox used.
        /// </summary>
        public Curve2D? TimeCurveGearbox { get; }

        /// <summary>
        /// Curve with gearbox speed on x-axis and torque on y-axis. Can be null if there is no gearbox used.
        /// </summary>
        public Curve2D? TorqueCurveGearbox { get; }

        /// <summary>
        /// Curve with speed on x-axis and torque on y-axis which describes force needed to accelerate  and decelerate motor and load. Can be null if there is no gearbox used.
        /// </summary>
        public Curve2D? AccelerationTorqueCurveGearbox { get; }
    }

    /// <summary>
    /// Set of collections of points used for building ramp down curves.
    /// </summary>
    internal class RampUpOrDownSinglePointsSet
    {
        /// <summary>
        /// Read-only properties over mutable lists: the ramp-down steps append to the lists in
        /// place, and BuildRampDownCurvesFromPointsSet then reads them once to build the curves.
        /// </summary>
        public RampUpOrDownSinglePointsSet(List<CurvePoint2D>? timePoints,
            List<CurvePoint2D>? torquePoints, List<CurvePoint2D>? accelerationTorquePoints,
            Curve2D? powerCurve, List<CurvePoint2D>? timePointsGearbox, List<CurvePoint2D>? torquePointsGearbox,
            List<CurvePoint2D>? accelerationTorquePointsGearbox)
        {
            TimePoints = timePoints;
            TorquePoints = torquePoints;
            AccelerationTorquePoints = accelerationTorquePoints;
            PowerCurve = powerCurve;
            TimePointsGearbox = timePointsGearbox;
            TorquePointsGearbox = torquePointsGearbox;
            AccelerationTorquePointsGearbox = accelerationTorquePointsGearbox;
        }

        public List<CurvePoint2D>? TimePoints { get; }

        public List<CurvePoint2D>? TorquePoints { get; }

        public List<CurvePoint2D>? AccelerationTorquePoints { get; }

        public Curve2D? PowerCurve { get; }

        public List<CurvePoint2D>? TimePointsGearbox { get; }

        public List<CurvePoint2D>? TorquePointsGearbox { get; }

        public List<CurvePoint2D>? AccelerationTorquePointsGearbox { get; }
    }
}
