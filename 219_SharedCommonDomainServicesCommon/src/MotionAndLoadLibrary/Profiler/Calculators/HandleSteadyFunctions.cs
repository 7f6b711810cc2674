/*
 * Turns piecewise motion functions into a flat list of load segments for a load cycle.
 * AddFunctions and AddPauseTime append one MotionFunctions entry per movement or pause, each
 * holding distance, speed, acceleration and jerk functions plus a dictionary of extra values.
 * ConvertMotionFunctionsToLoadCycleData then walks that list in order and converts each entry
 * through ConvertRangedFunctionsToLoadCycle. It carries a running distance so each entry's
 * locations continue from where the previous one ended. When sinusoidal torque is requested, each
 * moving range is further cut at angle steps measured from a mechanical offset, so segment
 * boundaries fall on a shared angular grid.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Motion;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MotionProfile;
using Siemens.Sizer.Significance.Compare;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Calculators;

/// <summary>
/// Stateless helper: all members are static and share no fields.
/// </summary>
public class HandleSteadyFunctions
{
    /// <summary>
    /// Builds the four kinematic functions of one movement, each passed through Scale(1, sign), and
    /// appends them with the extra values; when functions is null the dictionary is still built but
    /// nothing is added.
    /// </summary>
    public static void AddFunctions(MotionDynamics dynamics, List<MotionFunctions> functions, Dictionary<string, object> additionalValues, int sign)
    {
        var steadyFunction = new Dictionary<Physical, SteadyFunction>
        {
            { Physical.DistanceLinear, dynamics.Distance.Function.Scale(1, sign) },
            { Physical.SpeedLinear, dynamics.Speed.Function.Scale(1, sign) },
            { Physical.AccelerationLinear, dynamics.Acceleration.Function.Scale(1, sign) },
            { Physical.JerkLinear, dynamics.Jerk.Function.Scale(1, sign) }
        };
        functions?.Add(new MotionFunctions(steadyFunction, additionalValues));
    }

    public static void AddPauseTime(List<MotionFunctions> functions, Dictionary<string, object> additionalValues, double pauseTime)
    {
        var steadyFunction = new Dictionary<Physical, SteadyFunction>();
        var hoping = new RangedFunction();
        // A pause is a single range on [0, pauseTime] where every quantity is the constant zero.
        hoping.Define(0, new ConstantFunction(0));
        hoping.Close(pauseTime);

        // The same RangedFunction instance is stored under all four keys, so any later change to
        // it shows up in every quantity of this pause.
        steadyFunction.Add(Physical.DistanceLinear, hoping);
        steadyFunction.Add(Physical.SpeedLinear, hoping);
        steadyFunction.Add(Physical.AccelerationLinear, hoping);
        steadyFunction.Add(Physical.JerkLinear, hoping);
        functions?.Add(new MotionFunctions(steadyFunction, additionalValues));
    }

    /// <summary>
    /// Converts the entries in list order: movementIndex counts movements and selects the matching
    /// entry of movements for the direction flag, while totalDistance shifts each entry's locations
    /// by the distance covered so far. The three keys read below must hold RangedFunction values,
    /// or the casts throw.
    /// </summary>
    public static LoadCycleData ConvertMotionFunctionsToLoadCycleData(List<MotionFunctions> functions, List<MotionProfileMovement> movements, bool isTorqueSinusoidal, double offsetOfMechanicsRadian)
    {
        var totalDistance = 0d;
        var loadCycleData = new LoadCycleData();
        var movementIndex = 0;
        LoadSegment lastElement = null;

        foreach (var motion in functions)
        {
            var distance = (RangedFunction)motion.SteadyFunctions[Physical.DistanceLinear];
            var speed = (RangedFunction)motion.SteadyFunctions[Physical.SpeedLinear];
            var acceleration = (RangedFunction)motion.SteadyFunctions[Physical.AccelerationLinear];
            var additionalValues = motion.AdditionalValues;
            // With no movement at this index, isBackWard falls back to false.
            var currentMovement = movements.FirstOrDefault(x => x.Index == movementIndex);
            var newList = ConvertRangedFunctionsToLoadCycle(acceleration, speed, distance, additionalValues, movementIndex, totalDistance, currentMovement?.IsBackWard.Value ?? false, isTorqueSinusoidal, offsetOfMechanicsRadian);
            var wasMerged = false;
            // A single-segment entry that starts and ends at rest, is not pause-only, and follows
            // a segment that is not a pause is attached to that preceding movement. It takes over
            // the previous index and direction, and the previous segment stops being last. Both
            // segments are still added; attaching only shares the index.
            if (lastElement != null && newList.Count == 1 && !(bool)additionalValues["IsPauseOnly"] && Compare.Double.IsEqual(newList[0].StartSpeed, 0, 7) && Compare.Double.IsEqual(newList[0].EndSpeed, 0, 7) && lastElement.TypeOfMovement != MovementType.PauseTime)
            {
                lastElement.IsLast = false;
                newList.First().MovementIndex = lastElement.MovementIndex;
                newList.First().IsBackWard = lastElement.IsBackWard;
                wasMerged = true;
            }

            // && binds tighter than ||, so a pause-only entry always advances the index, while any
            // other entry advances it only when it produced segments and was not attached.
            if (newList.Count > 0 && !wasMerged || (bool)additionalValues["IsPauseOnly"])
            {
                movementIndex++;
            }

            // An entry with no segments leaves lastElement null, so the next entry cannot be
            // attached.
            lastElement = newList.LastOrDefault();
            loadCycleData.Load.LoadSegments.AddRange(newList);
            // The distance value at the end of this entry's defined range becomes the offset for
            // the next entry's locations.
            var range = distance.DefinedRangeX.Maximum;
            var getValue = distance.GetValue(range);
            totalDistance += getValue;
        }

        return loadCycleData;
    }


    /// <summary>
    /// Produces one or more segments per range of the acceleration function, reading speed and
    /// distance at the same times. Distance is indexed with the acceleration range index, so both
    /// functions need the same range layout. For example, a range from 0 to 2 s without sinusoidal
    /// torque yields one segment of duration 2, with values read at 0 and 2.
    /// </summary>
    public static List<LoadSegment> ConvertRangedFunctionsToLoadCycle(RangedFunction acceleration, RangedFunction speed, RangedFunction distance, Dictionary<string, object> additionalValues, int movementIndex, double previousDistance, bool isBackWard, bool isTorqueSinusoidal, double offsetOfMechanicsRadian)
    {
        var numberOfParts = acceleration.RangeCount;
        var loadSegments = new List<LoadSegment>();
        for (var index = 0; index < numberOfParts; index++)
        {
            var time0 = acceleration[index].LowerX;
            var time1 = acceleration[index].UpperX;
            var valueRange = new ValueRange(time0, time1);
            // A pause is recognized only when the function has exactly one range and speed is zero
            // at both of its ends.
            var isPauseTime = numberOfParts == 1 && Compare.Double.IsEqual(speed.GetValue(time0), 0) && Compare.Double.IsEqual(speed.GetValue(time1), 0);
            var typeOfMovement = isPauseTime ? MovementType.PauseTime : GetMovementPhase(distance, speed, valueRange);

            List<double> deltas;
            if (isTorqueSinusoidal && !isPauseTime)
            {
                // The absolute angle at the start of this entry is the mechanical offset plus all
                // distance covered before it.
                var offsetFromStartAngleZero = offsetOfMechanicsRadian + previousDistance;
                deltas = GetSegmentInfoWithSinusoidalTorque(distance, time0, time1, offsetFromStartAngleZero);
            }
            else
            {
                // Without sinusoidal torque the whole range becomes one segment.
                deltas = new List<double> { time1 - time0 };
            }

            var numberOfSegments = deltas.Count;
            var accelRun = GetAccelerationType(acceleration[index]);
            var durationSum = 0d;
            for (var i = 0; i < numberOfSegments; i++)
            {
                // durationSum places each sub-segment directly after the previous one inside the
                // range.
                var startTime = time0 + durationSum;
                var endTime = startTime + deltas[i];
                var duration = deltas[i];
                durationSum += duration;
                var startAcceleration = acceleration.GetValue(startTime).SnapToZero();
                // For accelRun 0 the acceleration is constant on the range, so the start value is
                // reused as the end value.
                var endAcceleration = accelRun == 0
                    ? startAcceleration
                    : acceleration.GetValue(endTime).SnapToZero();

                var addMass = (double)additionalValues["AdditionalMass"];
                var polarDistance = (double)additionalValues["PolarDistance"];
                // Locations are shifted by previousDistance. IsLast is set only on the final
                // sub-segment of a range that the distance function marks as last, and
                // IsStartOfSection only on the first sub-segment.
                loadSegments.Add(
                    new LoadSegment
                    {
                        MovementIndex = movementIndex,
                        Duration = duration,
                        StartLocation = distance.GetValue(startTime).SnapToZero() + previousDistance,
                        EndLocation = distance.GetValue(endTime).SnapToZero() + previousDistance,
                        StartSpeed = speed.GetValue(startTime).SnapToZero(),
                        EndSpeed = speed.GetValue(endTime).SnapToZero(),
                        StartAcceleration = startAcceleration,
                        EndAcceleration = endAcceleration,
                        TypeOfMovement = typeOfMovement,
                        AddMass = addMass,
                        PolarDistance = polarDistance,
                        PolarAngle = (double)additionalValues["PolarAngle"],
                        AddTorque = (double)additionalValues["AdditionalTorque"],
                        AddForce = (double)additionalValues["AdditionalForce"],
                        AddInertia = (double)additionalValues["AdditionalInertia"],
                        AddAngle = (double)additionalValues["AdditionalAngle"],
                        PauseType = (PauseType)additionalValues["PauseType"],
                        IsValid = true,
                        AccelRun = accelRun,
                        IsLast = distance[index].IsLast && i == numberOfSegments - 1,
                        IsBackWard = isBackWard,
                        IsStartOfSection = i == 0
                    });
            }
        }

        return loadSegments;
    }

    private static MovementType GetMovementPhase(RangedFunction distance, RangedFunction speed, ValueRange valueRange)
    {
        // Equal end speeds give Constant even if speed varies inside the range.
        if (Compare.Double.IsEqual(speed.GetValue(valueRange.Maximum), speed.GetValue(valueRange.Minimum)))
        {
            return MovementType.Constant;
        }

        // Forward means distance grows over the range.
        var isForwardMovement = Compare.Double.IsGreater(distance.GetValue(valueRange.Maximum), distance.GetValue(valueRange.Minimum));
        var maxOnRange = speed.GetExtremumInRange(ExtremaType.Maximum, valueRange);
        var minOnRange = speed.GetExtremumInRange(ExtremaType.Minimum, valueRange);
        if (isForwardMovement)
        {
            // Moving forward, a maximum later than the minimum means speed rises, which is RampUp.
            if (Compare.Double.IsGreater(maxOnRange.X, minOnRange.X))
            {
                return MovementType.RampUp;
            }

            return MovementType.RampDown;
        }

        // Moving backward, speed is negative, so a maximum earlier than the minimum means its
        // magnitude grows, which is also RampUp.
        if (Compare.Double.IsLower(maxOnRange.X, minOnRange.X))
        {
            return MovementType.RampUp;
        }

        return MovementType.RampDown;
    }

    /// <summary>
    /// Splits [startTime, endTime] into durations whose end locations lie on a grid of radianStep
    /// measured from totalOffsetFromAngleZero. Trace for start 0, end 1.0 and offset 0: the step is
    /// π/16 ≈ 0.19635 and the first end is 0.19635. The count is ceil((1.0 − 0.19635) / 0.19635) +
    /// 1 = ceil(4.09) + 1 = 6, with ends at 0.196, 0.393, 0.589, 0.785, 0.982 and the clamped 1.0.
    /// </summary>
    private static List<double> GetSegmentInfoWithSinusoidalTorque(RangedFunction distance, double startTime, double endTime, double totalOffsetFromAngleZero)
    {
        var startLocation = distance.GetValue(startTime);
        var endLocation = distance.GetValue(endTime);
        var totalDistance = System.Math.Abs(endLocation - startLocation);
        var direction = System.Math.Sign(endLocation - startLocation);
        // A range without motion stays whole.
        if (direction == 0)
        {
            return new List<double> { endTime - startTime };
        }
        var radianStep = CalculateResolution(totalDistance);
        var endLocationOfFirstSegment = CalculateEndLocationOfFirstSegment(direction,startLocation,endLocation,totalOffsetFromAngleZero,radianStep);
        // The first segment covers |firstEnd| − |start|; the rest is divided into full steps
        // rounded up, plus one for the first segment.
        var numberOfSegments = (int)System.Math.Ceiling((totalDistance - (System.Math.Abs(endLocationOfFirstSegment) - System.Math.Abs(startLocation))) / radianStep) + 1;
        var deltas = CalculateDeltas(direction, distance, numberOfSegments, endLocationOfFirstSegment, radianStep, startTime, endTime);
        return deltas;
    }

    /// <summary>
    /// Starts at π/8 and halves while four steps still cover the whole distance, stopping at π/128
    /// at the latest. For a distance of 1.0, π/8 · 4 ≈ 1.57 ≥ 1 halves the step to π/16, where
    /// 0.785 &lt; 1 ends the loop.
    /// </summary>
    private static double CalculateResolution(double totalDistance)
    {
        var minSegments = 4;
        var initialRadianStep = System.Math.PI / 8;
        var maxDivisions = initialRadianStep / 2d / 2d / 2d / 2d;
        for (; initialRadianStep * minSegments >= totalDistance && initialRadianStep > maxDivisions; initialRadianStep /= 2)
        {
        }

        return initialRadianStep;
    }

    /// <summary>
    /// Finds the first grid line reached from startLocation in the direction of travel, returned in
    /// location coordinates; the grid itself is in absolute angle, which is location plus offset.
    /// </summary>
    private static double CalculateEndLocationOfFirstSegment(int direction, double startLocation, double endLocation, double totalOffsetFromAngleZero, double radianStep)
    {
        // C# % keeps the sign of the dividend, so remainder is negative for a negative absolute
        // angle.
        var remainder = (startLocation + totalOffsetFromAngleZero) % radianStep;
        if (Compare.Double.IsEqual(remainder, 0))
        {
            // Already on the grid, so the first end lies one full step away.
            return startLocation + direction * radianStep;
        }

        var quotient = (startLocation + totalOffsetFromAngleZero) / radianStep;
        // Ceiling forward and floor backward pick the next grid line in the travel direction. For
        // start 0.1, offset 0 and step 0.19635 forward, the quotient 0.509 rounds to 1, giving the
        // candidate 0.19635.
        if (direction == 1)
        {
            quotient = System.Math.Ceiling(quotient);
        }
        else
        {
            quotient = System.Math.Floor(quotient);
        }

        var endLocationCandidate = quotient * radianStep - totalOffsetFromAngleZero;
        // A grid line beyond the range end is replaced by the end itself.
        if (Compare.Double.IsGreater(System.Math.Abs(endLocationCandidate), System.Math.Abs(endLocation)))
        {
            return endLocation;
        }

        // A remainder equal to a full step within the tolerance means the start sits on a grid
        // line, so the rounded line equals the start and one more step is taken.
        if (Compare.Double.IsEqual(System.Math.Abs(remainder), radianStep, 7))
        {
            return endLocationCandidate + direction * radianStep;
        }

        return endLocationCandidate;
    }

    /// <summary>
    /// Walks target locations one step apart and solves the distance function for the time each is
    /// reached. The search runs only from the current time up to endTime, and each delta is the
    /// time since the previous target.
    /// </summary>
    private static List<double> CalculateDeltas(int direction, RangedFunction distance, double numberOfSegments, double endLocationOfFirstSegment, double radianStep, double startTime, double endTime)
    {
        var endLocation = distance.GetValue(endTime);
        var deltaList = new List<double>();
        var totalDeltaTime = 0d;
        for (var i = 0; i < numberOfSegments; i++)
        {
            var endLocationCandidate = endLocationOfFirstSegment + direction * i * radianStep;
            // Targets at or past the range end are clamped to it, so the final segment ends
            // exactly at endLocation.
            if (Compare.Double.IsGreaterOrEqual(System.Math.Abs(endLocationCandidate), System.Math.Abs(endLocation), 7))
            {
                endLocationCandidate = endLocation;
            }

            var valueRange = new ValueRange(startTime + totalDeltaTime, endTime);
            // Once the accumulated time reaches endTime, the last delta is recomputed so all
            // deltas sum to exactly endTime − startTime, and the loop stops early.
            if (Compare.Double.IsGreaterOrEqual(startTime + totalDeltaTime, endTime, 7))
            {
                deltaList[deltaList.Count - 1] = endTime - (startTime + (totalDeltaTime - deltaList[deltaList.Count - 1]));
                break;
            }
            
            // The first solution in the window is taken, which is the earliest time the target
            // location is reached.
            var delta = distance.Resolve(endLocationCandidate, valueRange).FirstOrDefault().X - (startTime + totalDeltaTime);
            deltaList.Add(delta);
            totalDeltaTime += delta;
        }

        return deltaList;
    }

    private static bool IsLastSegmentInvalidWithDelta(double startTime, double endTime, double delta, int numberOfSegments)
    {
        // True when numberOfSegments − 1 equal steps of delta already reach endTime, so a further
        // segment would have zero length.
        return Compare.Double.IsEqual(startTime + (numberOfSegments - 1) * delta, endTime);
    }

    
    /// <summary>
    /// Maps an acceleration range to the form of its function. It returns 0 for a zero constant
    /// derivative (constant acceleration), and 1 for any other constant derivative, a degree-1
    /// polynomial or a LinearFunction. A degree-2 polynomial gives 2, and everything else gives 3.
    /// </summary>
    private static long GetAccelerationType(RangedFunction.Range range)
    {
        if ((range.Function.Derivative as ConstantFunction) is ConstantFunction constantFunction)
        {
            if (Compare.Double.IsEqual(constantFunction.ConstantValue, 0))
            {
                return 0;
            }
            return 1;
        }

        if (range.Function is PolynomialFunction polynomialFunction)
        {
            if (polynomialFunction.Degree == 1)
            {
                return 1;
            }
            if (polynomialFunction.Degree == 2)
            {
                return 2;
            }
        }

        if (range.Function is LinearFunction)
        {
            return 1;
        }

        return 3;
    }
}
