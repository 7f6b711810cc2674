/*
 * Keeps an ordered list of movements and rolls them into one continuous set of dynamics, then
 * derives summary figures such as motion mode, time of movement, duty cycle and cycles per hour.
 * Movements are added through the Insert overloads, Append, Replace and Remove, while
 * ImportDynamics swaps in a single imported movement. RebuildDynamics walks the list in order:
 * each movement starts from the previous movement's end snapshot and its start time, and its
 * functions are recorded into one ranged function per physical. Those functions are then closed
 * and bound to the profile's Dynamics. Initialize wires the start conditions so that any later
 * change to them triggers a rebuild. Characteristics and ExportData read the current movements and
 * Dynamics without changing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core;

/// <summary>
///     Represents the <see cref="IProfile" /> for the motion profile object in the MotionProfiler.
/// </summary>
[Serializable]
public class Profile : TimedElement, IProfile
{
    private const double DefaultDeltaTime = 1.0d;

    /// <summary>
    /// Ordered movement list; list order is time order, because RebuildDynamics chains each
    /// movement's start onto its predecessor's end. Initialize replaces the whole list.
    /// </summary>
    private List<Movement> movements;

    /// <summary>
    /// Recreated by Initialize together with a fresh PropertyChanged handler that rebuilds the
    /// dynamics.
    /// </summary>
    private IStartConditions startConditions;

    /// <summary>
    ///     This sets and gets <see cref="ProfileInfo" /> related to the profile.
    /// </summary>
    public ProfileInfo Characteristics
    {
        // Recomputed on every read from the current movements; nothing is cached.
        get
        {
            // TimeOfCycle is the profile's own DeltaTime, so both zero guards below really test
            // that total time.
            ProfileInfo info = new()
            {
                MotionMode = this.CalculateMotionMode(),
                TimeOfCycle = DeltaTime
            };

            // The error is traced and then rethrown with its original stack, so callers still see
            // the failure.
            try
            {
                info.TimeOfMovement = this.CalculateTimeOfMovement();
            }
            catch (Exception ex)
            {
                this.TraceError(ex, "Could not CalculateTimeOfMovement.");
                throw;
            }

            // Cycles per hour: 3600 divided by the time per counted cycle. With DeltaTime 2 and 4
            // counted cycles, 3600 / (2 / 4) = 7200. With a nonzero DeltaTime and no counted
            // cycles, DeltaTime / 0 is infinity and the result is 0.
            info.NumberOfCycles = info.TimeOfCycle.Equals(0.0d)
                                      ? 0.0d
                                      : 3600.0d / (this.DeltaTime / this.CalculateNumberOfCycles());
            // Fraction of the cycle spent moving; TimeOfMovement 1.5 with DeltaTime 2 gives 0.75.
            info.DutyCycle = info.TimeOfCycle.Equals(0.0d) ? 0.0d : info.TimeOfMovement / this.DeltaTime;

            return info;
        }
    }

    /// <summary>
    /// Counts the movements that end a stroke. Dwell, constant-speed and empty movements never
    /// count. A MotionImport adds its own NumberOfCycles. Constant-acceleration and jerk-limited
    /// movements count only when CheckCountCylceForSegement accepts their start and end speeds.
    /// Every other movement type reaches the increment and counts once.
    /// </summary>
    internal double CalculateNumberOfCycles()
    {
        int numberOfCycles = 0;
        foreach (IMovement movement in this.Movements)
        {
            if (movement is DwellTime || movement is ConstantSpeed || movement is EmptyMovement)
            {
                continue;
            }

            if (movement is MotionImport)
            {
                numberOfCycles += (movement as MotionImport).NumberOfCycles;
                continue;
            }

            // At most one of these two casts is non-null; when both are null, the movement skips
            // the speed check and is counted below.
            ConstantAcceleration constantAcceleration = movement as ConstantAcceleration;
            AccelerationWithJerkLimit accelerationWithJerkLimit = movement as AccelerationWithJerkLimit;

            if (constantAcceleration != null)
            {
                if (!this.CheckCountCylceForSegement(constantAcceleration.StartSpeed, constantAcceleration.EndSpeed))
                {
                    continue;
                }
            }
            else if ((accelerationWithJerkLimit != null) &&
                     (!this.CheckCountCylceForSegement(accelerationWithJerkLimit.StartSpeed,
                                                       accelerationWithJerkLimit.EndSpeed)))
            {
                continue;
            }

            // Reached by accepted acceleration segments and by every movement type not filtered
            // out above.
            numberOfCycles++;
        }

        return numberOfCycles;
    }

    /// <summary>
    /// Adds deltaTime to the running dwell total when the segment starts and ends at the same
    /// position. The difference is rounded to 6 places before comparing to 1E-06: a difference of
    /// 0.0000004 rounds to 0 and counts as dwell, while 0.0000006 rounds to 0.000001, is not below
    /// the tolerance and does not count.
    /// </summary>
    private static double CalculateDwellTime(double currentDwellTime, double startDistance, double endDistance,
                                             double deltaTime)
    {
        const int A7PositionTolerancePlaces = 6;
        const double A7PositionTolerance    = 1E-06;
        bool close = System.Math.Round(System.Math.Abs(startDistance - endDistance), A7PositionTolerancePlaces) <
                     A7PositionTolerance;

        return close ? currentDwellTime + deltaTime : currentDwellTime;
    }

    /// <summary>
    /// Decides whether an acceleration segment closes a stroke. Both speeds near zero gives false.
    /// A nonzero start whose sign differs from the end's gives true, for example 2 to -1, or 3 to
    /// 0. A segment that ends near zero gives true. Starting from rest, as in 0 to 3, gives false.
    /// </summary>
    private bool CheckCountCylceForSegement(double startSpeed, double endSpeed)
    {
        bool startIsZero = startSpeed.IsVeryCloseTo(0);
        bool endIsZero   = endSpeed.IsVeryCloseTo(0);
        // Signs come from the raw values, while the zero tests use the IsVeryCloseTo tolerance, so
        // a tiny end speed counts as zero even though its sign is not 0.
        int stratSpeedSign = System.Math.Sign(startSpeed);
        int endSpeedSign   = System.Math.Sign(endSpeed);
        if (startIsZero && endIsZero)
        {
            return false;
        }

        if (!startIsZero && stratSpeedSign != endSpeedSign)
        {
            return true;
        }

        if (endIsZero)
        {
            return true;
        }

        return false;
    }

    #region calculated properties

    /// <summary>
    /// Classifies each movement and returns the highest-ranked class found, in the order WorstCase,
    /// UserDefined, Discontinuous, Continuous, Constant. Any movement type not listed in the switch
    /// yields WorstCase. StartCondition movements are ignored, so a profile that is empty or holds
    /// only start conditions also ends as WorstCase.
    /// </summary>
    private MotionMode CalculateMotionMode()
    {
        List<MotionMode> motionModes = new();
        MotionMode       motionMode;
        foreach (IMovement movement in this.Movements)
        {
            switch (movement.TypeOfMovement)
            {
                case MovementType.ThirdRule:
                    motionModes.Add(MotionMode.Discontinuous);
                    break;
                case MovementType.DwellTime:
                    motionModes.Add(MotionMode.Constant);
                    break;
                case MovementType.PolynomialFour:
                case MovementType.PolynomialFive:
                case MovementType.ModifiedTrapezoidal:
                case MovementType.ModifiedSinusoidal:
                case MovementType.Sinusoidal:
                case MovementType.AddictedSinusoidal:
                case MovementType.AccelerationWithJerkLimit:
                    motionModes.Add(MotionMode.Continuous);
                    break;
                case MovementType.Linear:
                case MovementType.Spline:
                    motionModes.Add(MotionMode.UserDefined);
                    break;
                case MovementType.StartCondition:
                    break;
                default:
                    motionModes.Add(MotionMode.WorstCase);
                    break;
            }
        }

        // The order of this chain sets the priority: one WorstCase movement outweighs any number
        // of Continuous ones.
        if (motionModes.Contains(MotionMode.WorstCase))
        {
            motionMode = MotionMode.WorstCase;
        }
        else if (motionModes.Contains(MotionMode.UserDefined))
        {
            motionMode = MotionMode.UserDefined;
        }
        else if (motionModes.Contains(MotionMode.Discontinuous))
        {
            motionMode = MotionMode.Discontinuous;
        }
        else if (motionModes.Contains(MotionMode.Continuous))
        {
            motionMode = MotionMode.Continuous;
        }
        else if (motionModes.Contains(MotionMode.Constant))
        {
            motionMode = MotionMode.Constant;
        }
        else
        {
            motionMode = MotionMode.WorstCase;
        }

        return motionMode;
    }

    /// <summary>
    /// Total profile time minus the time spent standing still. With DeltaTime 10 and dwell segments
    /// adding up to 3, the result is 7.
    /// </summary>
    private double CalculateTimeOfMovement()
    {
        double dwellTime           = 0;
        foreach (Movement item in this.Movements)
        {
            // Imported motion reports its own dwell time, because its internal standstills cannot
            // be seen from a single start and end position.
            if (item is MotionImport motionImport)
            {
                dwellTime += motionImport.DwellTime;
            }
            else
            {
                double deltaTime  = item.DeltaTime;
                // TypeOfDistance picks the linear or rotative distance, matching the application
                // type.
                double startValue = item.ConditionsStart[this.TypeOfDistance];
                double endValue   = item.ConditionsEnd[this.TypeOfDistance];

                dwellTime = CalculateDwellTime(dwellTime, startValue, endValue, deltaTime);
            }
        }

        return this.DeltaTime - dwellTime;
    }

    #endregion calculated properties

    #region available Physicals & ParameterOrders

    #region All physicals

    /// <summary>
    ///     returns list of available and usable physicals (including physicals for motion and load)
    /// </summary>
    public IEnumerable<Physical> AvailablePhysicalsComplete
    {
        // Load physicals come first and motion physicals second. This is the set that
        // RebuildDynamics records and that GetStartValues fills.
        get
        {
            List<Physical> list = new();
            list.AddRange(this.AvailablePhysicalsForLoad);
            list.AddRange(this.AvailablePhysicalsForMotion);
            return list;
        }
    }

    #endregion

    #region Physicals and Parameters for Load

    /// <summary>
    ///     returns list of available physicals which are needed as input parameter
    /// </summary>
    public IEnumerable<Physical> AvailablePhysicalsForLoad
    {
        get
        {
            List<Physical> orders = new();

            // Application types with no case here, such as PowerSupply, fall through and get an
            // empty list.
            switch (this.TypeOfApplication)
            {
                case ApplicationType.FeedRoll:
                case ApplicationType.SurfaceDrivenWinder:
                case ApplicationType.CenterDrivenWinder:
                {
                    orders.Add(Physical.ProcessForce);

                    break;
                }
                case ApplicationType.Linear:
                case ApplicationType.ShiftedCrank:
                {
                    orders.Add(Physical.Mass);
                    orders.Add(Physical.ProcessForce);

                    break;
                }
                case ApplicationType.Rotative:
                {
                    orders.Add(Physical.Inertia);
                    orders.Add(Physical.ProcessTorque);
                    orders.Add(Physical.AxialForce);
                    orders.Add(Physical.RadialForce);
                    break;
                }
                case ApplicationType.Turntable:
                {
                    orders.Add(Physical.Inertia);
                    orders.Add(Physical.ProcessTorque);

                    break;
                }
                case ApplicationType.Undefined:
                {
                    orders.Add(Physical.AngleAxialForce);
                    orders.Add(Physical.AngleRadialForce);
                    orders.Add(Physical.AxialForce);
                    orders.Add(Physical.Current);
                    orders.Add(Physical.FeedForce);
                    orders.Add(Physical.Inertia);
                    orders.Add(Physical.LeverAxialForce);
                    orders.Add(Physical.LeverRadialForce);
                    orders.Add(Physical.Mass);
                    orders.Add(Physical.ProcessForce);
                    orders.Add(Physical.ProcessTorque);
                    orders.Add(Physical.RadialForce);
                    orders.Add(Physical.Torque);
                    orders.Add(Physical.Voltage);
                    break;
                }
            }

            return orders;
        }
    }

    /// <summary>
    ///     returns list of available physical parameters which are needed as input parameter
    /// </summary>
    public IEnumerable<PhysicalParameter> AvailablePhysicalParameterForLoad
    {
        get
        {
            List<PhysicalParameter> parameters = new();

            // Mirrors AvailablePhysicalsForLoad, but Undefined gets a narrower set of six
            // parameters, and types without a case again get an empty list.
            switch (this.TypeOfApplication)
            {
                case ApplicationType.FeedRoll:
                case ApplicationType.SurfaceDrivenWinder:
                case ApplicationType.CenterDrivenWinder:
                {
                    parameters.Add(PhysicalParameter.ProcessForce);

                    break;
                }
                case ApplicationType.Linear:
                case ApplicationType.ShiftedCrank:
                {
                    parameters.Add(PhysicalParameter.Mass);
                    parameters.Add(PhysicalParameter.ProcessForce);

                    break;
                }
                case ApplicationType.Rotative:
                {
                    parameters.Add(PhysicalParameter.Inertia);
                    parameters.Add(PhysicalParameter.ProcessTorque);
                    parameters.Add(PhysicalParameter.AxialForce);
                    parameters.Add(PhysicalParameter.RadialForce);
                    break;
                }
                case ApplicationType.Turntable:
                {
                    parameters.Add(PhysicalParameter.Inertia);
                    parameters.Add(PhysicalParameter.ProcessTorque);

                    break;
                }
                case ApplicationType.Undefined:
                {
                    parameters.Add(PhysicalParameter.AxialForce);
                    parameters.Add(PhysicalParameter.Inertia);
                    parameters.Add(PhysicalParameter.Mass);
                    parameters.Add(PhysicalParameter.ProcessForce);
                    parameters.Add(PhysicalParameter.ProcessTorque);
                    parameters.Add(PhysicalParameter.RadialForce);
                    break;
                }
            }

            return parameters;
        }
    }

    #endregion

    #region Physicals and Parameters for Motion

    /// <summary>
    ///     returns the available physical parameters which are needed as input parameters
    /// </summary>
    public IEnumerable<PhysicalParameter> AvailablePhysicalParameterForMotion
    {
        get
        {
            // Fixed for every application type: motion is always defined by time and speed.
            return new List<PhysicalParameter>
            {
                PhysicalParameter.Time,
                PhysicalParameter.Speed
            };
        }
    }

    /// <summary>
    ///     returns all available physical parameters which are needed as input parameters
    /// </summary>
    public IEnumerable<PhysicalParameter> AvailablePhysicalParameterComplete
    {
        get
        {
            List<PhysicalParameter> parameterOrders = new();
            parameterOrders.AddRange(this.AvailablePhysicalParameterForLoad);
            parameterOrders.AddRange(this.AvailablePhysicalParameterForMotion);
            return parameterOrders;
        }
    }

    /// <summary>
    ///     returns a list of available physicals for motion
    /// </summary>
    public IEnumerable<Physical> AvailablePhysicalsForMotion
    {
        get
        {
            List<Physical> physicals = new();

            // The linear check runs before the rotative one. The switch below is reached only for
            // types that are neither linear nor rotative.
            if (this.TypeOfApplication.IsLinear())
            {
                physicals.Add(Physical.DistanceLinear);
                physicals.Add(Physical.SpeedLinear);
                physicals.Add(Physical.AccelerationLinear);
                physicals.Add(Physical.JerkLinear);
            }
            else if (this.TypeOfApplication.IsRotative())
            {
                physicals.Add(Physical.DistanceRotative);
                physicals.Add(Physical.SpeedRotative);
                physicals.Add(Physical.AccelerationRotative);
                physicals.Add(Physical.JerkRotative);
            }
            else
            {
                switch (this.TypeOfApplication)
                {
                    // Undefined offers both the linear and the rotative families, eight physicals
                    // in all.
                    case ApplicationType.Undefined:
                    {
                        physicals.Add(Physical.DistanceLinear);
                        physicals.Add(Physical.SpeedLinear);
                        physicals.Add(Physical.AccelerationLinear);
                        physicals.Add(Physical.JerkLinear);
                        physicals.Add(Physical.DistanceRotative);
                        physicals.Add(Physical.SpeedRotative);
                        physicals.Add(Physical.AccelerationRotative);
                        physicals.Add(Physical.JerkRotative);
                        break;
                    }
                    case ApplicationType.PowerSupply:
                    {
                        // Returns at once with an empty array. Any other type that is neither
                        // linear nor rotative leaves the switch and returns the empty list.
                        return Array.Empty<Physical>();
                    }
                }
            }

            return physicals;
        }
    }

    #endregion

    #endregion

    #region Types

    /// <summary>
    /// Every application type that is not linear maps to the rotative variant, Undefined included.
    /// The three getters below follow the same rule.
    /// </summary>
    internal Physical TypeOfDistance
    {
        get
        {
            return this.TypeOfApplication.IsLinear() ? Physical.DistanceLinear : Physical.DistanceRotative;
        }
    }

    internal Physical TypeOfSpeed
    {
        get
        {
            return this.TypeOfApplication.IsLinear() ? Physical.SpeedLinear : Physical.SpeedRotative;
        }
    }

    internal Physical TypeOfAcceleration
    {
        get
        {
            return this.TypeOfApplication.IsLinear() ? Physical.AccelerationLinear : Physical.AccelerationRotative;
        }
    }

    internal Physical TypeOfJerk
    {
        get
        {
            return this.TypeOfApplication.IsLinear() ? Physical.JerkLinear : Physical.JerkRotative;
        }
    }

    #endregion Types;

    /// <summary>
    ///     Constructor.
    /// </summary>
    public Profile()
    {
        // Leaves the movement list empty; Clear is what puts a first EmptyMovement in place.
        this.Initialize();
    }

    /// <summary>
    ///     Clear all MovementProfile-Elements.
    /// </summary>
    public void Clear()
    {
        // Re-initializing also replaces the start conditions, so the previous PropertyChanged
        // subscription no longer affects this profile. ImportDynamics relies on the single
        // EmptyMovement placed at index 0 afterwards.
        this.Initialize();
        // Only that movement's own calculation cycle runs here; the profile's dynamics are not
        // rebuilt by Clear.
        this.Insert(0);
    }

    /// <summary>
    ///     Initializes the complete Profile.
    /// </summary>
    private void Initialize()
    {
        // Resets validity, the movement list and the start conditions together, so no old movement
        // refers to the new start conditions.
        this.IsValid     = true;
        this.movements   = new List<Movement>();
        this.startConditions = new StartConditions(this);

        // *** if the definition parameters start conditions change, recalculate
        ParameterBag definitionParameters = new();
        definitionParameters.Add(new ParameterBag.ParameterItem
        {
            Parameter   = PhysicalParameter.Time,
            PreciseValue = 0.0d
        });
        // The starting time of 0 is applied before the handler is attached, so applying it cannot
        // start a rebuild through that handler.
        this.StartConditions.ApplyDefinitionParameters(definitionParameters);
        // From here on, every start-condition change rebuilds the whole profile; the success flag
        // that RebuildDynamics returns is ignored.
        this.startConditions.PropertyChanged += (s, e) => { this.RebuildDynamics(); };
    }

    /// <summary>
    ///     Returns all movements.
    /// </summary>
    public IEnumerable<IMovement> Movements
    {
        get
        {
            // Hands out the internal list itself, not a copy.
            return this.movements;
        }
    }

    /// <summary>
    ///     Returns <value>true</value> if there are any valid movements (e.g. not <see cref="UndefinedMovement" />) in the
    ///     profile; otherwise <value>false</value>.
    /// </summary>
    private bool HasValidMovement
    {
        get
        {
            // False for an empty list, and false when every movement is still Undefined.
            return this.Movements.Any(item => item.TypeOfMovement != MovementType.Undefined);
        }
    }

    /// <summary>
    ///     Perform a "left step" if there it exists - does not change the state, just an information helper
    /// </summary>
    /// <param name="movement"></param>
    /// <returns></returns>
    internal Movement TryGetLeftMovement(Movement movement)
    {
        // IndexOf returns -1 for a movement not in the list, so both an unknown movement and the
        // first movement yield null.
        int index = this.movements.IndexOf(movement);
        return index > 0 ? this.movements[index - 1] : null;
    }

    /// <summary>
    ///     Replaces a <paramref name="oldMovement" /> with a <paramref name="newMovement" />
    /// </summary>
    /// <param name="oldMovement">the one to replace</param>
    /// <param name="newMovement">the replacement</param>
    internal void Replace(Movement oldMovement, Movement newMovement)
    {
        // Throws before any change, so a failed call leaves the list untouched.
        if (!this.movements.Contains(oldMovement))
        {
            throw new ArgumentOutOfRangeException("oldProfile", "oldProfile does not exist in collection.");
        }

        // The new movement takes the old one's slot. It then inherits the old start conditions and
        // is recalculated before the profile-wide rebuild, so the rebuild sees a movement that is
        // already set up.
        this.movements[this.movements.IndexOf(oldMovement)] = newMovement;
        newMovement.CreateStartConditions(oldMovement.ConditionsStart);
        newMovement.DoCalculationCycle();

        this.RebuildDynamics();
    }

    /// <summary>
    ///     Rebuilds dynamics by "rolling" the profile: Each movement has a start condition, will be recalculated for a new cycle and
    ///     created its end condition, which serves as start for its successor.
    /// </summary>
    /// <returns></returns>
    internal bool RebuildDynamics()
    {
        // Builds one ranged function per physical across all movements. The time starts at the
        // Time definition parameter, and the start values come from the definition parameters.
        // After each movement, time advances by its DeltaTime, and its end snapshot becomes the
        // next movement's start values. Example: start time 0 with movements of 1 s and 2 s
        // defines pieces at 0 and 1, closes them at 3 and sets the time range to [0, 3]. An empty
        // profile returns true and leaves the previously bound Dynamics as they were.
        bool isValid = true;
        if (!this.Movements.Any())
        {
            return isValid;
        }

        IEnumerable<Physical> physicalArgs = this.AvailablePhysicalsComplete;

        // prepare profile definition params (start) and the range function that shall "protocol" physicals
        this.StartConditions.DefinitionParameters.TryGetValue(PhysicalParameter.Time, out ParameterBag.ParameterItem timeInfo);
        // The result of TryGetValue is not checked; Initialize always sets a Time parameter.
        double time = timeInfo.PreciseValue;
        IDictionary<Physical, double> startValues = this.GetStartValues();

        // New functions are created on every rebuild, so nothing from a previous rebuild carries
        // over.
        KeyValuePair<Physical, RangedFunction>[] rangeFunctions = physicalArgs
           .Select(p => new KeyValuePair<Physical, RangedFunction>(p, new RangedFunction())).ToArray();

        foreach (Movement movement in this.Movements)
        {
            try
            {
                // rebuild the dynamics of the single movements - start conditions are assumed as initial values
                movement.RebuildDynamics(time, startValues);

                // "rolling" the profile: push all physicals into the protocols
                foreach (KeyValuePair<Physical, RangedFunction> rangeFunction in rangeFunctions)
                {
                    // Each movement's function is defined starting at that movement's start time
                    // on the shared time axis. This assumes every movement's dynamics hold a
                    // DynamicFunction for every available physical.
                    rangeFunction.Value.Define(time, (movement.Dynamics[rangeFunction.Key] as DynamicFunction).Function);
                }

                // next movement's time
                time += movement.DeltaTime;

                // next movement's start values
                startValues = new PhysicalSnapshot((IPhysicalDynamics)movement.Dynamics, time);

                // update parameters that belongs to the Physical
                movement.UpdateParameters();
            }
            catch (Exception e)
            {
                // The failing movement is marked invalid and the loop stops at once. Later
                // movements are not processed, and the new functions are never bound, so Dynamics
                // keeps its previous bindings.
                movement.IsValid = false;
                this.TraceError(e, "Rebuild dynamics failed.");
                return false;
            }
        }

        // A profile made of one Linear movement is closed at that movement's own end time, and its
        // range is taken from its own start and end, not from the accumulated time.
        if (this.Movements.Count() == 1 && this.Movements.First().TypeOfMovement == MovementType.Linear)
        {
            // Only one linear-movement, mean it is a binded gearbox, close the profile warping thru the periodate
            IMovement movement = this.Movements.First();
            foreach (KeyValuePair<Physical, RangedFunction> rangeFunction in rangeFunctions)
            {
                rangeFunction.Value.Close(movement.EndTime);
                rangeFunction.Value.SnapLastYValuesToZero = true;
                this.Dynamics.Bind(rangeFunction.Key, rangeFunction.Value);
            }

            this.Dynamics.TimeRange = new ValueRange(movement.StartTime, movement.EndTime);
            this.RefreshTime();
            return isValid;
        }

        // everything ready: just add periodates (wrapping), register the dynamics and set the total time
        foreach (KeyValuePair<Physical, RangedFunction> rangeFunction in rangeFunctions)
        {
            // Closing at the accumulated time sets where each function wraps into the next period.
            // Snapping the last y values to zero makes each period end at zero.
            rangeFunction.Value.Close(time);
            rangeFunction.Value.SnapLastYValuesToZero = true;
            this.Dynamics.Bind(rangeFunction.Key, rangeFunction.Value);
        }

        // The range runs from the defined start time to the accumulated end of the last movement.
        this.Dynamics.TimeRange = new ValueRange(
            this.StartConditions.DefinitionParameters[PhysicalParameter.Time].PreciseValue,
            time);
        // Runs only after the new time range is set, so the refresh sees the rebuilt range.
        this.RefreshTime();
        return isValid;
    }

    /// <summary>
    ///     Removes the element <paramref name="movement" />.
    /// </summary>
    internal void Remove(Movement movement)
    {
        // An unknown movement throws before any change; a successful removal rebuilds at once so
        // the later movements re-chain onto their new predecessors.
        if (!this.movements.Contains(movement))
        {
            throw new ArgumentOutOfRangeException("movement", "movement does not exist in collection.");
        }

        this.movements.Remove(movement);
        this.RebuildDynamics();
    }

    /// <summary>
    ///     perform a "next step" - does not change the state, just an information helper
    /// </summary>
    /// <param name="previousElement"></param>
    /// <returns></returns>
    internal Movement Next(Movement previousElement)
    {
        // Returns null both for a movement not in the list and for the last one.
        if (this.movements.Contains(previousElement))
        {
            int    prevIndex = this.movements.IndexOf(previousElement);
            return (previousElement != this.movements.Last()) ? this.movements[prevIndex + 1] : null;
        }

        return null;
    }

    /// <summary>
    ///     Inserts an element at <paramref name="index" />.
    /// </summary>
    internal Movement Insert(int index)
    {
        // Only negative indexes are rejected here; an index past the end makes List.Insert throw.
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException("index", "index must not be negative.");
        }

        Movement movement = new EmptyMovement(this);

        this.Insert(index, movement);
        return movement;
    }

    /// <summary>
    ///     Appends a movement to the end of the profile.
    /// </summary>
    /// <param name="movement">The movement to append.</param>
    public void Append(Movement movement)
    {
        // Inserting at Count adds to the end. Like Insert, this does not rebuild the profile's
        // dynamics.
        Insert(this.movements.Count, movement);
    }

    /// <summary>
    ///     Inserts an element at <paramref name="index" />.
    /// </summary>
    internal void Insert(int index, Movement movement)
    {
        // Only the inserted movement's own calculation cycle runs. RebuildDynamics must run later,
        // through a start-condition change, Replace, Remove or a direct call, before the profile's
        // Dynamics include it.
        this.movements.Insert(index, movement);
        movement.DoCalculationCycle();
    }

    public IStartConditions StartConditions
    {
        get { return startConditions; }
    }

    IMovement IProfile.Insert(int index)
    {
        return Insert(index);
    }

    void IProfile.Delete(IMovement movement)
    {
        // The cast throws for an IMovement that is not a Movement.
        Remove((Movement)movement);
    }

    /// <summary>
    ///     Returns the characteristics of this profile.
    /// </summary>
    public ProfilerDataOutput ExportData
    {
        get
        {
            // Each available physical, motion first and then load, is sampled at the Dynamics time
            // slices.
            ProfilerDataOutput export = new();

            // processes physicals for motion and load
            List<Physical> physicals = new();
            physicals.AddRange(this.AvailablePhysicalsForMotion);
            physicals.AddRange(this.AvailablePhysicalsForLoad);
            foreach (Physical physical in physicals)
            {
                // The samples are evaluated lazily, so they read Dynamics only when the export is
                // enumerated.
                export[physical] = this.ExtractCalculationDataPoints(physical);
            }

            // process profile characteristics
            export.MotionMode        = this.Characteristics.MotionMode;
            // Each Characteristics read recomputes every value, so this block runs the whole
            // calculation five times.
            export.TimeOfMovement    = this.Characteristics.TimeOfMovement;
            export.TimeOfCycle       = this.Characteristics.TimeOfCycle;
            export.DutyCycle         = this.Characteristics.DutyCycle;
            export.NumberOfCycles    = this.Characteristics.NumberOfCycles;

            return export;
        }
    }

    /// <summary>
    ///     Gets or sets the type of application.
    /// </summary>
    /// <value>The type of application.</value>
    public ApplicationType TypeOfApplication { get; set; }

    /// <summary>
    ///     Gets or sets the type of the Moutionprofile
    /// </summary>
    /// <value>The type of the import.</value>
    public ImportFormat ImportFormat { get; set; }

    /// <summary>
    ///     Depends on the presence of valid movements - meaning, if one or more movements are not fitting, the profile is still not defined.
    /// </summary>
    public bool IsDefined
    {
        // True once any movement has a type other than Undefined.
        get { return HasValidMovement; }
    }

    /// <summary>
    ///     Recalculate and extract the value of eqal distributed steps (Deault sizing)
    /// </summary>
    private IEnumerable<double> ExtractCalculationDataPoints(Physical physical)
    {
        // Physical.Undefined stands for the time axis itself, so the slices are returned
        // unchanged.
        IEnumerable<double> timeSlices = this.Dynamics.GetTimeSlices();
        if (physical == Physical.Undefined)
        {
            return timeSlices;
        }

        IDynamicDataSource data = this.Dynamics[physical];
        // Select is deferred: GetY runs only when the caller enumerates, against whatever function
        // is bound at that moment.
        return timeSlices.Select(t => data.GetY(t));
    }

    /// <summary>
    ///     Extracts the start values of the current profile.
    /// </summary>
    private IDictionary<Physical, double> GetStartValues()
    {
        // Starts every available physical at 0, then overwrites the ones that have a definition
        // parameter. Each parameter is mapped to a physical through the application type.
        PhysicalSnapshot startValues = new(this.AvailablePhysicalsComplete, 0.0d);
        foreach (ParameterBag.ParameterItem item in this.startConditions.DefinitionParameters)
        {
            startValues[item.Parameter.ToPhysical(this.TypeOfApplication)] = item.PreciseValue;
        }

        return startValues;
    }

    public void ImportDynamics(IRasterizedDynamics rasterized, ImportFormat format)
    {
        // Both checks run before Clear, so invalid input leaves the current profile intact.
        if (rasterized == null)
        {
            throw new ArgumentNullException("rasterized");
        }

        if (rasterized.Snapshots == null || !rasterized.Snapshots.Any())
        {
            throw new System.InvalidOperationException("No snapshots in imported dynamics");
        }

        // clear all
        this.Clear();

        // set import profile as single movement
        MotionImport movement = format == ImportFormat.Connector ? new ConnectorImport(MovementType.Linear, this) : new MotionImport(MovementType.Linear, this);
        // The Connector format gets a ConnectorImport; every other format gets a plain
        // MotionImport.
        movement.ImportFormat = format;

        // Overwrites the EmptyMovement that Clear placed at index 0, leaving the import as the
        // only movement.
        this.movements[0] = movement;

        // imported motion could contain delay times - we set the controller times to t=0 and move the profile
        // if we ignor this step, errors may occurs while using this profile as "digital motion" (calculation would not work)
        double beginSecond = rasterized.Snapshots.First().Time.SnapToZero();
        // The profile start time is set to the first snapshot's time, and the import is shifted
        // back by the same amount. A first snapshot at 0.25 s gives a start time of 0.25 and an
        // offset of -0.25.
        this.StartConditions.DefinitionParameters[PhysicalParameter.Time].PreciseValue = beginSecond;
        movement.DoImport(rasterized, -beginSecond);

        // system check
        this.RebuildDynamics();
    }
}
