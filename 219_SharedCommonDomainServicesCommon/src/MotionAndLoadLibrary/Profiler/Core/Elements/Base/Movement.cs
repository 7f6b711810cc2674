/*
 * Defines the abstract base for one motion segment of a Profile: it keeps the segment's definition
 * parameters in a ParameterBag, splits the segment into phases and binds one function per physical
 * quantity into Dynamics. Create maps a MovementType to a concrete subclass, and Replace uses it
 * to swap this movement for a new one inside the Profile. Parameters flow from ApplyDescriptor to
 * ApplyMotionParameters to ApplyDefinitionParameterForMotion, which merges each item, calls
 * IngestParameters, then runs DoCalculationCycle (Calculate, Profile.RebuildDynamics,
 * UpdateParameters). FinalizeDynamics lays the phases end to end in time and stitches their
 * functions into ranged functions. Failures are traced and leave IsValid false.
 */
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tracing;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Polynomials;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Physics.Dynamics;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core.Elements.Base
{
    /// <summary>
    /// Subclasses supply ResetToDefault and RebuildDynamics and override the empty hooks Calculate,
    /// IngestParameters and UpdateParameters that the calculation cycle calls.
    /// </summary>
    public abstract class Movement : TimedElement, IMovement, INotifyPropertyChanged
    {
        /// <summary>
        /// Called from this base constructor, so an override runs after derived field initializers
        /// but before the derived constructor body.
        /// </summary>
        public abstract void ResetToDefault();

        /// <summary>
        /// Takes a start time and the physical values at that start; FinalizeDynamics accepts the
        /// same pair and hands it to the phases.
        /// </summary>
        internal abstract void RebuildDynamics(double time, IDictionary<Physical, double> previousValues);

        /// <summary>
        /// Owning profile; it supplies the available physicals, the speed type used by StartSpeed
        /// and EndSpeed, and the cross-movement RebuildDynamics step.
        /// </summary>
        internal Profile Profile { get; private set; }

        #region private fields

        /// <summary>
        /// Current definition parameters; ApplyMotionParameters replaces the reference with the
        /// caller's bag, while DefinitionParameter hands out clones only.
        /// </summary>
        private ParameterBag defParams = new ParameterBag();
        #endregion private fields

        #region internal fields

        /// <summary>
        /// Phases in time order; InitializePhases, AdjustPhaseTiming and CreatePhases all pair
        /// phases with ranges by this index.
        /// </summary>
        internal List<Phase> phasesCollection = new List<Phase>();

        #endregion internal fields

        #region public

        /// <summary>
        /// Sets identity and the owning profile first, creates one default phase, resets to
        /// defaults, then binds every physical of the profile to a constant zero so Dynamics has an
        /// entry for each before any calculation.
        /// </summary>
        public Movement(MovementGroup movementGroup, MovementType movementType, Profile profile)
        {
            GroupOfMovement = movementGroup;
            TypeOfMovement = movementType;
            Profile = profile;
            MotionTransferData = new MotionTransferData();
            IsValid = true;

            // Starts the movement with exactly one phase.
            AdjustPhaseCount(1);

            ResetToDefault();

            // Uses the complete physical set, not only the load physicals that CreatePhases and
            // InitializePhases rebind later.
            foreach (var physical in profile.AvailablePhysicalsComplete)
            {
                Dynamics.Bind(physical, new ConstantFunction(0));
            }
        }

        /// <summary>
        /// Builds a movement of the requested type for the same profile, copies the user-defined
        /// name and lets the profile put it in place of this one; the new movement is returned. On
        /// failure this movement, not the new one, is marked invalid and the exception is rethrown.
        /// </summary>
        public IMovement Replace(MovementType movementType)
        {
            // Outside the try, so a NotSupportedException from Create propagates without tracing
            // or changing IsValid.
            var movement = Create(movementType, Profile);

            try
            {
                movement.UserDefinedName = UserDefinedName;
                Replace(movement);
            }
            catch (InvalidProfileDataException exc)
            {
                this.TraceError(exc, "ApplyMotionParameters failed");
                IsValid = false;
                throw;
            }
            catch (Exception exc)
            {
                this.TraceError(exc, "ApplyMotionParameters failed");
                IsValid = false;
                throw;
            }

            return movement;
        }

        /// <summary>
        /// Factory: the eight standard curve types share Norm, told apart by the passed type;
        /// Linear and Spline share MotionImport; Undefined yields EmptyMovement.
        /// </summary>
        internal static Movement Create(MovementType movementType, Profile profile)
        {

            switch (movementType)
            {
                case MovementType.HalfRule:
                case MovementType.ThirdRule:
                case MovementType.PolynomialFour:
                case MovementType.PolynomialFive:
                case MovementType.ModifiedTrapezoidal:
                case MovementType.ModifiedSinusoidal:
                case MovementType.Sinusoidal:
                case MovementType.AddictedSinusoidal:
                    return new Norm(movementType, profile);
                    

                case MovementType.Undefined:
                    return new EmptyMovement(profile);

                //-----------------------------------------------  Special Motion Types -------------------------
                case MovementType.LinearSpeedRampSymmetric:
                    return new LinearSpeedRampSymmetric(profile);

                case MovementType.LinearSpeedRampWithTotalTime:
                    return new LinearSpeedRampWithTotalTime(profile);

                case MovementType.LinearSpeedRampWithTotalDistance:
                    return new LinearSpeedRampWithTotalDistance(profile);

                case MovementType.DwellTime:
                    return new DwellTime(profile);

                case MovementType.AccelerationWithJerkLimit:
                    return new AccelerationWithJerkLimit(profile);

                case MovementType.ConstantAcceleration:
                    return new ConstantAcceleration(profile);

                case MovementType.ConstantSpeed:
                    return new ConstantSpeed(profile);

                case MovementType.Linear:
                case MovementType.Spline:
                    return new MotionImport(movementType, profile);

                // Any MovementType not listed above is rejected.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Swaps the phase at a valid index; because of the `as Phase` cast, an IPhase that is not
        /// a Phase is stored as null.
        /// </summary>
        internal void Replace(int index, IPhase phase)
        {
            if (index < 0 || index >= phasesCollection.Count)
            {
                throw new ArgumentOutOfRangeException("index", "index is out of range");
            }

            phasesCollection[index] = phase as Phase;
        }

        /// <summary>
        /// Delegates the swap to the profile; any failure marks this movement invalid, is traced
        /// and rethrown.
        /// </summary>
        private void Replace(Movement movement)
        {
            try
            {
                Profile.Replace(this, movement);
            }
            catch (InvalidProfileDataException exc)
            {
                this.TraceError(exc, "ApplyMotionParameters failed");
                IsValid = false;
                throw;
            }
            catch (Exception exc)
            {
                this.TraceError(exc, "ApplyMotionParameters failed");
                IsValid = false;
                throw;
            }
        }

        public MovementGroup GroupOfMovement { get; internal set; }

        public MovementType TypeOfMovement { get; internal set; }

        /// <summary>
        /// This needed to set input data for computation of motion and load dynamics overtime 
        /// </summary>
        /// <param name="calculatorPosition"></param>
        public IMovementDescriptor GetDescriptor(IEnumerable<PhysicalParameter> calculatorPosition)
        {
            return new MovementDescriptor(this, calculatorPosition);
        }

        /// <summary>
        /// Applies motion parameters first, then load parameters to each phase by position, then
        /// the name. PhasesData needs at least one entry per phase, otherwise the list indexer
        /// throws into the general catch and rethrows. An InvalidProfileDataException, including
        /// one rethrown by ApplyMotionParameters, is only traced as a warning: IsValid becomes
        /// false and the name is left unchanged.
        /// </summary>
        public void ApplyDescriptor(IMovementDescriptor descriptor)
        {
            try
            {
                descriptor.CheckForNullValue("descriptor");
                ApplyMotionParameters(descriptor.MovementData);
                var loadParams = descriptor.PhasesData.ToList();
                for (int i = 0; i < phasesCollection.Count; i++)
                {
                    phasesCollection[i].ApplyLoadParameters(loadParams[i]);
                }
                UserDefinedName = descriptor.UserDefinedName;
            }
            catch (InvalidProfileDataException)
            {
                this.TraceWarning("Invalid profile data defined.");
                IsValid = false;
            }
            catch (Exception exc)
            {
                this.TraceError(exc, "ApplyMotionParameters failed");
                IsValid = false;
                throw;
            }
        }

        /// <summary>
        /// Returns a clone, so edits by the caller do not reach the stored bag until passed back
        /// through ApplyMotionParameters.
        /// </summary>
        public ParameterBag DefinitionParameter
        {
            get { return defParams.Clone(); }
        }

        /// <summary>
        /// Stores the given bag before calculating, so even input that fails stays the definition.
        /// A movement whose DeltaTime does not exceed PhysicalDynamics.GetTimeRangeDelta() is kept
        /// but flagged invalid without throwing; other failures are traced, flagged and rethrown.
        /// </summary>
        public void ApplyMotionParameters(ParameterBag parameters)
        {
            defParams = parameters;

            try
            {
                ApplyDefinitionParameterForMotion(parameters);

                if (DeltaTime <= PhysicalDynamics.GetTimeRangeDelta())
                {
                    IsValid = false;
                }
            }
            catch (InvalidProfileDataException exc)
            {
                this.TraceError(exc, "ApplyMotionParameters failed");
                IsValid = false;
                throw;
            }
            catch (Exception exc)
            {
                this.TraceError(exc, "ApplyMotionParameters failed");
                IsValid = false;
                throw;
            }
        }

        /// <summary>
        /// Merges one item into the stored bag and raises PropertyChanged under the parameter's
        /// enum name; no recalculation happens here.
        /// </summary>
        public void SetDefinitionParameter(ParameterBag.ParameterItem parameter)
        {
            defParams.Merge(parameter);

            FirePropertyChanged(parameter.Parameter.ToString());
        }

        /// <summary>
        /// Picks which pair of parameters defines the motion. The first pass, in fixed order,
        /// accepts a pair only if both are present and neither is flagged IsCalculated; the second
        /// pass repeats the order ignoring the flag. Example: Time calculated, Distance and Speed
        /// given: TimeSpeed, TimeDistance and TimeAcceleration fail the flag test, so DistanceSpeed
        /// is returned. With only Time and Speed, both calculated, the second pass returns
        /// TimeSpeed.
        /// </summary>
        internal static DefinitionParameterCombination GetDefinitionParameterCombination(ParameterBag parameter)
        {
            // Calculate Distance by giving Time and Speed
            if (IsCurrentParameterCombinationWithCalculationFlag(parameter, PhysicalParameter.Time, PhysicalParameter.Speed))
            {
                return DefinitionParameterCombination.TimeSpeed;
            }

            // Calculate Speed by giving Time and Distance
            if (IsCurrentParameterCombinationWithCalculationFlag(parameter, PhysicalParameter.Time, PhysicalParameter.Distance))
            {
                return DefinitionParameterCombination.TimeDistance;
            }

            // Calculate Speed by giving Time and Acceleration
            if (IsCurrentParameterCombinationWithCalculationFlag(parameter, PhysicalParameter.Time, PhysicalParameter.Acceleration))
            {
                return DefinitionParameterCombination.TimeAcceleration;
            }

            // Calculate Time by giving Distance and Speed
            if (IsCurrentParameterCombinationWithCalculationFlag(parameter, PhysicalParameter.Distance, PhysicalParameter.Speed))
            {
                return DefinitionParameterCombination.DistanceSpeed;
            }

            // Calculate Time by giving Distance and Acceleration
            if (IsCurrentParameterCombinationWithCalculationFlag(parameter, PhysicalParameter.Distance, PhysicalParameter.Acceleration))
            {
                return DefinitionParameterCombination.DistanceAcceleration;
            }

            // Calculate Distance by giving Speed and Acceleration
            if (IsCurrentParameterCombinationWithCalculationFlag(parameter, PhysicalParameter.Speed, PhysicalParameter.Acceleration))
            {
                return DefinitionParameterCombination.SpeedAcceleration;
            }

            // Second pass: presence alone decides, in the same priority order as above.
            if (parameter.ContainsKey(PhysicalParameter.Time) && parameter.ContainsKey(PhysicalParameter.Speed))
            {
                return DefinitionParameterCombination.TimeSpeed;
            }

            if (parameter.ContainsKey(PhysicalParameter.Time) && parameter.ContainsKey(PhysicalParameter.Distance))
            {
                return DefinitionParameterCombination.TimeDistance;
            }

            if (parameter.ContainsKey(PhysicalParameter.Time) && parameter.ContainsKey(PhysicalParameter.Acceleration))
            {
                return DefinitionParameterCombination.TimeAcceleration;
            }

            if (parameter.ContainsKey(PhysicalParameter.Distance) && parameter.ContainsKey(PhysicalParameter.Speed))
            {
                return DefinitionParameterCombination.DistanceSpeed;
            }

            if (parameter.ContainsKey(PhysicalParameter.Distance) && parameter.ContainsKey(PhysicalParameter.Acceleration))
            {
                return DefinitionParameterCombination.DistanceAcceleration;
            }

            if (parameter.ContainsKey(PhysicalParameter.Speed) && parameter.ContainsKey(PhysicalParameter.Acceleration))
            {
                return DefinitionParameterCombination.SpeedAcceleration;
            }

            // No usable pair; Undefined is returned and only traced, not thrown.
            typeof(CalculatorMovement).TraceInfo("parameter combination not defined");
            return DefinitionParameterCombination.Undefined;
        }

        /// <summary>
        /// Updates an existing item's PreciseValue in place, keeping its other settings; a missing
        /// parameter is added with ValueGain.Constant. PropertyChanged fires in both cases.
        /// </summary>
        internal void SetDefinitionParameter(PhysicalParameter type, double value)
        {
            if (defParams.TryGetValue(type, out ParameterBag.ParameterItem item))
            {
                item.PreciseValue = value;
            }
            else
            {
                defParams.Add(new ParameterBag.ParameterItem
                {
                    Parameter = type,
                    PreciseValue = value,
                    ValueGain = ValueGain.Constant,
                });
            }

            FirePropertyChanged(type.ToString());
        }

        /// <summary>
        /// Stores the value in the bag and mirrors it into MotionTransferData for the seven listed
        /// parameters; any other parameter goes only to the bag.
        /// </summary>
        protected void InitializeParameter(PhysicalParameter parameter, double value)
        {
            SetDefinitionParameter(parameter, value);

            switch (parameter)
            {
                case PhysicalParameter.Time:
                    MotionTransferData.Time = value;
                    break;
                case PhysicalParameter.Distance:
                    MotionTransferData.Distance = value;
                    break;
                case PhysicalParameter.Speed:
                    MotionTransferData.Speed = value;
                    break;
                case PhysicalParameter.Acceleration:
                    MotionTransferData.Acceleration = value;
                    break;
                case PhysicalParameter.Jerk:
                    MotionTransferData.Jerk = value;
                    break;
                case PhysicalParameter.AccelerationTime:
                    MotionTransferData.AccelerationTime = value;
                    break;
                case PhysicalParameter.DecelerationTime:
                    MotionTransferData.DecelerationTime = value;
                    break;
            }
        }

        /// <summary>
        /// True only when both parameters are present and neither is marked IsCalculated, meaning
        /// both were given rather than derived.
        /// </summary>
        private static bool IsCurrentParameterCombinationWithCalculationFlag(ParameterBag parameterBag, PhysicalParameter parameter1, PhysicalParameter parameter2)
        {
            if (parameterBag.ContainsKey(parameter1) && !parameterBag[parameter1].IsCalculated && parameterBag.ContainsKey(parameter2) && !parameterBag[parameter2].IsCalculated)
            {
                return true;
            }

            return false;
        }
        #endregion public

        #region phases

        /// <summary>
        /// The getter exposes the live list; the setter copies into a new list, and Cast throws if
        /// any item is not a Phase.
        /// </summary>
        public IEnumerable<IPhase> Phases
        {
            get { return phasesCollection; }
            internal set { phasesCollection = new List<Phase>(value.Cast<Phase>()); }
        }

        /// <summary>
        /// Only removes from the end and never adds; a negative count makes RemoveRange throw.
        /// </summary>
        internal void TrimPhaseCount(int numberWanted)
        {
            var count = phasesCollection.Count;

            if (numberWanted < count)
            {
                phasesCollection.RemoveRange(numberWanted, count - numberWanted);
            }
        }

        /// <summary>
        /// Keeps existing phases and their data, appending new phases owned by this movement or
        /// trimming from the end. Example: 3 phases and 5 wanted appends 2; 1 wanted removes the
        /// last 2.
        /// </summary>
        internal void AdjustPhaseCount(int numberWanted)
        {
            var count = Phases.Count();

            if (count < numberWanted)
            {
                for (var i = 0; i < numberWanted - count; i++)
                {
                    var element = new Phase(this);

                    phasesCollection.Add(element);
                }
            }
            else if (count > numberWanted)
            {
                TrimPhaseCount(numberWanted);
            }
        }

        /// <summary>
        /// Copies each range's defined X interval onto the phase with the same index; the range
        /// count must equal the phase count.
        /// </summary>
        internal void AdjustPhaseTiming(RangedFunction function)
        {
            if (function.RangeCount != phasesCollection.Count)
            {
                throw new InvalidOperationException("wrong number of phases");
            }

            for (int index = 0; index < function.RangeCount; index++)
            {
                var timeRange = function[index].DefinedRangeX;
                phasesCollection[index].TimeRange = timeRange;
            }
        }

        /// <summary>
        /// Set phases TimeRanges equally distributed along total time exist
        /// </summary>
        /// <param name="totalTime"></param>
        internal void AdjustPhaseTimingEqually(double totalTime)
        {
            var numPhases = phasesCollection.Count;
            var deltaTime = totalTime / numPhases;

            for (int index = 0; index < numPhases; index++)
            {
                phasesCollection[index].TimeRange = new ValueRange(index * deltaTime, (index + 1) * deltaTime);
            }
        }

        /// <summary>
        /// Ensures the phase count, then for each load physical binds the movement's Dynamics to
        /// the phase functions. More than one phase uses a ranged function on a normalized 0..1
        /// axis with equal widths, e.g. 4 phases start at 0, 0.25, 0.5, 0.75 and close at 1. Each
        /// phase's dynamics entry must be a DynamicFunction.
        /// </summary>
        protected void CreatePhases(int numPhases)
        {
            AdjustPhaseCount(numPhases);

            foreach (var physical in Profile.AvailablePhysicalsForLoad)
            {
                if (numPhases > 1)
                {
                    var function = new RangedFunction();
                    var startOffset = 0d;
                    var phaseWeight = 1.0 / numPhases;
                    for (int index = 0; index < numPhases; index++)
                    {
                        var dynFunction = (Phases.ElementAt(index) as TimedElement).Dynamics[physical] as DynamicFunction;
                        var polyFunction = dynFunction.Function;
                        function.Define(startOffset, polyFunction);
                        startOffset += phaseWeight;
                    }
                    function.Close(1);
                    Dynamics.Bind(physical, function);
                }
                else
                {
                    // A single phase's function is bound directly, without a ranged wrapper.
                    var dynFunction = (Phases.First() as TimedElement).Dynamics[physical] as DynamicFunction;
                    var polyFunction = dynFunction.Function;
                    Dynamics.Bind(physical, polyFunction);
                }
            }
        }
        #endregion phases

        /// <summary>
        /// Mirror of the main motion values written by InitializeParameter; Invert reads its Speed.
        /// </summary>
        internal MotionTransferData MotionTransferData { get; private set; }

        #region General vallue and helper methods

        /// <summary>
        /// Returns without change when the mirrored speed is zero. Otherwise negates Distance,
        /// Speed, Acceleration and Jerk where present, leaving Time and others as they are, then
        /// recalculates from a clone of the bag; that recalculation can throw like
        /// ApplyMotionParameters.
        /// </summary>
        public virtual void Invert()
        {
            if (MotionTransferData.Speed == 0)
            {
                return;
            }

            Action<PhysicalParameter> changeSignIfSet = (type) =>
            {
                if (defParams.TryGetValue(type, out ParameterBag.ParameterItem item))
                {
                    var param = defParams.Find(type);
                    param.PreciseValue = -item.PreciseValue;
                }
            };

            changeSignIfSet(PhysicalParameter.Distance);
            changeSignIfSet(PhysicalParameter.Speed);
            changeSignIfSet(PhysicalParameter.Acceleration);
            changeSignIfSet(PhysicalParameter.Jerk);

            ApplyMotionParameters(DefinitionParameter);
        }

        /// <summary>
        /// Forces the sign to match the direction: Forward gives non-negative, Backward
        /// non-positive. Example: Forward with -2 gives 2, Backward with 3 gives -3; zero is
        /// returned unchanged.
        /// </summary>
        internal static double CheckValue(DirectionType direction, double value)
        {
            if (direction == DirectionType.Forward && value < 0)
            {
                return value = value * -1;
            }
            else if (direction == DirectionType.Backward && value > 0)
            {
                return value = value * -1;
            }
            return value;
        }

        /// <summary>
        /// Null is rejected; an empty bag returns without calculating and leaves IsValid as it was.
        /// Otherwise items are merged first so subclasses see them in IngestParameters, and IsValid
        /// takes the cycle's result.
        /// </summary>
        internal void ApplyDefinitionParameterForMotion(ParameterBag parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("movementParameter");
            }

            if (parameters.Count == 0)
            {
                return;
            }

            foreach (var parameter in parameters)
            {
                SetDefinitionParameter(parameter);
            }

            IngestParameters(parameters);
            IsValid = DoCalculationCycle();
        }

        /// <summary>
        /// Never throws: any exception is traced and reported as false. UpdateParameters runs only
        /// after the profile's rebuild succeeds.
        /// </summary>
        internal bool DoCalculationCycle()
        {
            try
            {
                CalculateMovement();

                if (Profile.RebuildDynamics())
                {
                    UpdateParameters();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception exc)
            {
                this.TraceError(exc, "Calculation failed");

                return false;
            }

            return true;
        }

        /// <summary>
        /// Gives internal callers access to the protected Calculate hook.
        /// </summary>
        internal void CalculateMovement()
        {
            Calculate();
        }

        /// <summary>
        /// Empty by default; runs only after a successful profile rebuild in DoCalculationCycle.
        /// </summary>
        internal virtual void UpdateParameters()
        {

        }

        protected virtual void ValidateCalculation()
        {

        }

        /// <summary>
        /// Empty by default; subclasses compute their motion here, called through
        /// CalculateMovement.
        /// </summary>
        protected virtual void Calculate()
        {

        }

        /// <summary>
        /// Empty by default; receives the bag after it has been merged into the stored parameters.
        /// </summary>
        protected virtual void IngestParameters(ParameterBag parameters)
        {

        }

        /// <summary>
        /// Rejects infinity, NaN and exactly zero, while negative values pass; the exception
        /// carries this movement as InvalidMovement.
        /// </summary>
        internal void ValidateDefinitionParameter(double value)
        {
            if (double.IsInfinity(value) || double.IsNaN(value) || value == 0)
            {
                throw new InvalidProfileDataException("Invalid time data:" + value.ToString(CultureInfo.InvariantCulture) + " = " + value.ToString())
                {
                    InvalidMovement = this
                };
            }
        }

        /// <summary>
        /// Negative, NaN and infinite times are always rejected; zero is accepted only for
        /// movements in the Break group.
        /// </summary>
        internal void ValidateTimeData(double time)
        {
            if (double.IsInfinity(time) || double.IsNaN(time) || time < 0)
            {
                throw new InvalidProfileDataException("Invalid time data: time = " + time.ToString())
                {
                    InvalidMovement = this
                };
            }

            if (time == 0 && GroupOfMovement != MovementGroup.Break)
            {
                throw new InvalidProfileDataException("Invalid time data: time = " + time.ToString())
                {
                    InvalidMovement = this
                };
            }
        }

        /// <summary>
        /// Plain settable value; the CheckDirection helpers return an adjusted direction but do not
        /// set it.
        /// </summary>
        public DirectionType Direction { get; set; }

        /// <summary>
        /// Flips the direction when the value's sign opposes it; zero keeps it. Example: Forward
        /// with -5 returns Backward.
        /// </summary>
        internal static DirectionType CheckDirection(DirectionType direction, double value)
        {
            var sign = System.Math.Sign(value);
            if (direction == DirectionType.Forward && sign == -1)
            {
                return DirectionType.Backward;
            }
            else if (direction == DirectionType.Backward && sign == 1)
            {
                return DirectionType.Forward;
            }
            return direction;
        }

        /// <summary>
        /// Flips when either value opposes the direction. Example: Forward with 2 and -1 returns
        /// Backward; zeros never flip it.
        /// </summary>
        internal static DirectionType CheckDirection(DirectionType direction, double value1, double value2)
        {
            var sign1 = System.Math.Sign(value1);
            var sign2 = System.Math.Sign(value2);

            if (direction == DirectionType.Forward)
            {
                if (sign1 == -1 || sign2 == -1)
                {
                    return DirectionType.Backward;
                }
            }
            if (direction == DirectionType.Backward)
            {
                if (sign1 == 1 || sign2 == 1)
                {
                    return DirectionType.Forward;
                }
            }
            return direction;
        }

        /// <summary>
        /// Flips when either value's sign opposes the direction; zeros keep the direction.
        /// </summary>
        internal static DirectionType CheckDirection2(DirectionType direction, double value1, double value2)
        {
            var sign1 = System.Math.Sign(value1);
            var sign2 = System.Math.Sign(value2);

            if (direction == DirectionType.Forward)
            {
                if (sign1 == -1 || sign2 == -1 || sign2 == -1)
                {
                    return DirectionType.Backward;
                }
            }
            if (direction == DirectionType.Backward)
            {
                if (sign1 == 1 || sign2 == 1 || sign2 == 1)
                {
                    return DirectionType.Forward;
                }
            }
            return direction;
        }

        /// <summary>
        /// Phase dynamics are built before the time refresh and the change notification, so
        /// listeners see the finished functions.
        /// </summary>
        protected void FinalizeDynamics(double time, IDictionary<Physical, double> previousValues)
        {
            if (Phases.Any())
            {
                InitializePhases(time, previousValues);
            }

            RefreshTime();
            FireDynamicsChanged();
        }

        /// <summary>
        /// Lays phases end to end from movementStartTime; each phase starts from a snapshot of the
        /// previous phase's dynamics at its end. Example: start 2 with durations 1 and 3 gives
        /// ranges [2,3] and [3,6], and the ranged functions close at 6.
        /// </summary>
        private void InitializePhases(double movementStartTime, IDictionary<Physical, double> movementStartValues)
        {
            var countPhases = Phases.Count();
            var phaseStartTime = movementStartTime;
            var phaseStartValues = movementStartValues;

            // One ranged function per load physical, filled one segment per phase.
            var functions = Profile.AvailablePhysicalsForLoad
                .Select(p => new KeyValuePair<Physical, RangedFunction>(p, new RangedFunction()))
                .ToArray();

            foreach (Phase phase in Phases)
            {
                var timing = new ValueRange(phaseStartTime, phaseStartTime + phase.DeltaTime);
                phase.RebuildDynamics(timing, phaseStartValues);

                foreach (var item in functions)
                {
                    item.Value.Define(phaseStartTime, (phase.Dynamics[item.Key] as DynamicFunction).Function);
                }

                phaseStartTime += phase.DeltaTime;
                // The new start time equals the previous phase's end, so the snapshot hands on its
                // end values.
                phaseStartValues = new PhysicalSnapshot(phase.Dynamics, phaseStartTime);
            }

            foreach (var item in functions)
            {
                item.Value.Close(phaseStartTime);
                Dynamics.Bind(item.Key, item.Value);
            }
        }
        #endregion

        #region IMovement Members
        /// <summary>
        /// Exposes the internal profile through the interface without widening the property's own
        /// access.
        /// </summary>
        IProfile IMovement.Profile
        {
            get { return Profile; }
        }

        public object DataContext { get; set; }

        /// <summary>
        /// Reads the end and start conditions for the profile's chosen speed type.
        /// </summary>
        public double EndSpeed
        {
            get { return ConditionsEnd[Profile.TypeOfSpeed]; }
        }
        public double StartSpeed
        {
            get { return ConditionsStart[Profile.TypeOfSpeed]; }
        }

        public ImportFormat ImportFormat { get; set; }
        public bool IsAllPhasesSelected { get; set; }
        public int SelectedPhase { get; set; }

        /// <summary>
        /// SelectedPhase counts from 1; null means all phases or none. A single phase is returned
        /// whatever SelectedPhase holds; otherwise, for example, SelectedPhase 2 returns
        /// phasesCollection[1], and a value past the count throws.
        /// </summary>
        public Phase CurrentPhase
        {
            get
            {
                if (IsAllPhasesSelected || SelectedPhase == 0)
                {
                    return null;
                }

                if (phasesCollection.Count > 1)
                {
                    return phasesCollection[SelectedPhase - 1];
                }
                else
                {
                    return phasesCollection.First();
                }
            }
        }
        #endregion
    }
}
