/*
 * Holds the full parameter set of one motion profile movement: its key and index, an editable
 * name, pinable numeric parameters and flags for motion, time, load and profile shape, plus
 * validation scratch flags. Instances come from the index constructor with its start values, from
 * the parameterless constructor used by Clone, or from the serialization constructor, which reads
 * back the keys GetObjectData writes. Clone, Equals, GetHashCode and both serialization members
 * each list every property. Adding or renaming a property therefore means updating all of them
 * together, or copies, comparisons, hashes and stored data will leave it out.
 */
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_08VersionObjects
{
    /// <summary>
    /// Represents one motion profile movement.
    /// </summary>
    [Serializable]
    public sealed class MotionProfileMovement: ICloneable<MotionProfileMovement>, ISerializable, IEquatable<MotionProfileMovement>
    {
        /// <summary>
        /// Key of the movement.
        /// </summary>
        public Guid Key { get; set; }

        /// <summary>
        /// index of the movement
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Name is stored in a editable string to store a user defined name.
        /// </summary>
        public EditableString Name { get; set; }

        /// <summary>
        /// Stores the sum of pinned parameters.
        /// </summary>
        public int SumOfPins { get; set; }

        /// <summary>
        /// Maximum velocity parameter.
        /// </summary>
        public PinableDouble MaxVelocity { get; set; }

        /// <summary>
        /// Acceleration parameter.
        /// </summary>
        public PinableDouble Acceleration { get; set; }

        /// <summary>
        /// Jerk parameter.
        /// </summary>
        public PinableDouble Jerk { get; set; }

        /// <summary>
        /// Round off time parameter.
        /// </summary>
        public PinableDouble RoundingTime { get; set; }

        /// <summary>
        /// Linear distance parameter.
        /// </summary>
        public PinableDouble Distance { get; set; }

        /// <summary>
        /// Position parameter.
        /// </summary>
        public PinableDouble Position { get; set; }

        /// <summary>
        /// Constant time.
        /// </summary>
        public PinableDouble ConstantTime { get; set; }

        /// <summary>
        /// Duration.
        /// </summary>
        public PinableDouble Duration { get; set; }

        /// <summary>
        /// Pausing time.
        /// </summary>
        public PinableDouble PauseTime { get; set; }

        /// <summary>
        /// Cumulated time.
        /// </summary>
        public PinableDouble CumulatedTime { get; set; }

        /// <summary>
        /// Brake in pause parameter.
        /// </summary>
        public PinableBool BrakeInPause { get; set; }

        /// <summary>
        /// Deceleration parameter.
        /// </summary>
        public PinableDouble Deceleration { get; set; }

        /// <summary>
        /// Acceleration Time parameter.
        /// </summary>
        public PinableDouble AccelerationTime { get; set; }

        /// <summary>
        /// Deceleration Time parameter.
        /// </summary>
        public PinableDouble DecelerationTime { get; set; }

        /// <summary>
        /// Payload mass.
        /// </summary>
        public PinableDouble AdditionalMass { get; set; }

        /// <summary>
        /// Process Force
        /// </summary>
        public PinableDouble AdditionalForce { get; set; }

        /// <summary>
        /// Payload Inertia
        /// </summary>
        public PinableDouble AdditionalInertia { get; set; }

        /// <summary>
        /// Process Torque
        /// </summary>
        public PinableDouble AdditionalTorque { get; set; }

        /// <summary>
        /// Additional Angle (only relevant for rotary axes)
        /// </summary>
        public PinableDouble AdditionalAngle { get; set; }

        /// <summary>
        /// Indicates this movement has no design errors from the customer.
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// The trapezoidal movement.
        /// </summary>
        public PinableBool Trapezoid { get; set; }

        /// <summary>
        /// The triangle movement.
        /// </summary>
        public PinableBool Triangle { get; set; }

        /// <summary>
        /// The stepwise movement.
        /// </summary>
        public PinableBool Stepwise { get; set; }

        /// <summary>
        /// Is the movement backward? Backward is true.
        /// </summary>
        public PinableBool IsBackWard { get; set; }

        /// <summary>
        /// Rounding type: step profile, linear rounding or sinusodial.
        /// </summary>
        public RoundingType RoundingType { get; set; }

        /// <summary>
        /// Can be used to indicate that we need to recalculate the profile with jerk.
        /// Is a scratch pad for profile calculation.
        /// </summary>
        public bool RecalculationNeedsInCaseOfJerk { get; set; }

        /// <summary>
        /// Is the profile type, settling movement, trapezoid, triangle, stepwise valid?
        /// Scratch pad for validation and error messages.
        /// </summary>
        public bool IsProfileSelectorValid { get; set; }

        /// <summary>
        /// Is the motion direction forward/backward valid?
        /// Scratch pad for validation and error messages.
        /// </summary>
        public bool IsMotionDirectionValid { get; set; }

        /// <summary>
        /// The angle at the end of the rotary motion profile movement as user input.
        /// </summary>
        public double ResultingAngle { get; set; }

        /// <summary>
        /// Builds a new instance through the parameterless constructor and copies each property:
        /// value-type fields directly, Name and each pinable parameter by calling its own Clone.
        /// Name and every pinable except Trapezoid, Triangle and Stepwise are used without a null
        /// check, so all of them must be set before calling Clone. Those three may be null, and
        /// they then stay null in the copy.
        /// </summary>
        public MotionProfileMovement Clone()
        {
            // Key is a Guid and is copied as is, so the clone keeps the same key and compares
            // equal to the original whenever the cloned parts compare equal to their sources.
            return new MotionProfileMovement
            {
                Key = Key,
                Index = Index,
                Name = Name.Clone(),
                SumOfPins = SumOfPins,
                RoundingType = RoundingType,
                MaxVelocity = MaxVelocity.Clone(),
                Acceleration = Acceleration.Clone(),
                Jerk = Jerk.Clone(),
                RoundingTime = RoundingTime.Clone(),
                Distance = Distance.Clone(),
                Position = Position.Clone(),
                ConstantTime = ConstantTime.Clone(),
                Duration = Duration.Clone(),
                PauseTime = PauseTime.Clone(),
                CumulatedTime = CumulatedTime.Clone(),
                BrakeInPause = BrakeInPause.Clone(),
                Deceleration = Deceleration.Clone(),
                AccelerationTime = AccelerationTime.Clone(),
                DecelerationTime = DecelerationTime.Clone(),
                AdditionalMass = AdditionalMass.Clone(),
                AdditionalTorque = AdditionalTorque.Clone(),
                AdditionalInertia = AdditionalInertia.Clone(),
                AdditionalForce = AdditionalForce.Clone(),
                AdditionalAngle = AdditionalAngle.Clone(),
                IsValid = IsValid,
                Trapezoid = Trapezoid?.Clone(),
                Triangle = Triangle?.Clone(),
                Stepwise = Stepwise?.Clone(),
                IsBackWard = IsBackWard.Clone(),
                RecalculationNeedsInCaseOfJerk = RecalculationNeedsInCaseOfJerk,
                IsProfileSelectorValid = IsProfileSelectorValid,
                IsMotionDirectionValid = IsMotionDirectionValid,
                ResultingAngle = ResultingAngle
            };
        }

        /// <summary>
        /// Leaves every reference property null and every value property at its default. Clone uses
        /// it and then assigns every property, but other callers must set Name and the pinables
        /// themselves before Clone can succeed on such an instance.
        /// </summary>
        public MotionProfileMovement()
        {
        }

        /// <summary>
        /// Standard Instanziierung.
        /// </summary>
        public MotionProfileMovement(int index)
        {
            // Key is not assigned here; callers that need distinct keys must set one after
            // construction.
            Index = index;

            Name = new EditableString(string.Empty, true);
            // SumOfPins starts at the literal 3, and nothing in this class recomputes it when the
            // flags of the parameters change.
            SumOfPins = 3;
            // Every numeric parameter starts as double.NaN; since NaN is unequal to every value
            // under ==, including itself, checks for a value still in this start state have to use
            // double.IsNaN rather than a comparison.
            MaxVelocity = new PinableDouble(double.NaN, true, true);
            Acceleration = new PinableDouble(double.NaN, true, true);
            // The two flags passed to each PinableDouble differ per parameter: MaxVelocity,
            // Acceleration and Distance are the only ones built with both true, while Jerk and
            // most others get false, false.
            Jerk = new PinableDouble(double.NaN, false, false);
            RoundingTime = new PinableDouble(double.NaN, false, false);
            Distance = new PinableDouble(double.NaN, true, true);
            Position = new PinableDouble(double.NaN, false, false);
            ConstantTime = new PinableDouble(double.NaN, false, false);
            Duration = new PinableDouble(double.NaN, false, true);
            PauseTime = new PinableDouble(double.NaN, true, false);
            CumulatedTime = new PinableDouble(double.NaN, false, false);
            // BrakeInPause is the only PinableBool created with both arguments false; the three
            // shape flags and IsBackWard below start false with the second argument true.
            BrakeInPause = new PinableBool(false, false);
            Deceleration = new PinableDouble(double.NaN, false, false);
            AccelerationTime = new PinableDouble(double.NaN, false, false);
            DecelerationTime = new PinableDouble(double.NaN, false, false);
            AdditionalMass = new PinableDouble(double.NaN, true, false);
            AdditionalForce = new PinableDouble(double.NaN, true, false);
            AdditionalInertia = new PinableDouble(double.NaN, true, false);
            AdditionalTorque = new PinableDouble(double.NaN, true, false);
            AdditionalAngle = new PinableDouble(double.NaN, true, false);
            // Trapezoid, Triangle and Stepwise all start false, so a new movement has none of the
            // three shapes selected.
            Trapezoid = new PinableBool(false, true);
            Triangle = new PinableBool(false, true);
            Stepwise = new PinableBool(false, true);
            // IsValid and the two validation scratch flags start true and
            // RecalculationNeedsInCaseOfJerk starts false, so a fresh movement reports no problem
            // until other code changes them.
            IsValid = true;
            IsBackWard = new PinableBool(false, true);
            RoundingType = RoundingType.None;
            RecalculationNeedsInCaseOfJerk = false;
            IsProfileSelectorValid = true;
            IsMotionDirectionValid = true;
            // ResultingAngle is a plain double and starts at 0, unlike the pinable numeric
            // parameters, which start at NaN.
            ResultingAngle = 0;
        }

        #region Serialization

        /// <summary>
        /// This instanziation is needed for deserialisation.
        /// </summary>
        public MotionProfileMovement(SerializationInfo info, StreamingContext context)
        {
            // The check makes a direct call with null fail with an ArgumentNullException naming
            // the parameter, instead of a NullReferenceException at the first read.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // Each value is fetched by the same key GetObjectData writes and cast to its property
            // type; a key absent from the stored data makes GetValue throw a
            // SerializationException, so a new key read here cannot be found in data written
            // without it.
            this.Key = (Guid)info.GetValue("Key", typeof(Guid));
            this.Index = (int)info.GetValue("Index", typeof(int));
            // Name and the pinable values are reference types and come back as whatever the stored
            // data held, including null if null was written.
            this.Name = (EditableString)info.GetValue("Name", typeof(EditableString));
            this.SumOfPins = (int)info.GetValue("SumOfPins", typeof(int));
            this.MaxVelocity = (PinableDouble)info.GetValue("MaxVelocity", typeof(PinableDouble));
            this.Acceleration = (PinableDouble)info.GetValue("Acceleration", typeof(PinableDouble));
            this.Jerk = (PinableDouble)info.GetValue("Jerk", typeof(PinableDouble));
            this.RoundingTime = (PinableDouble)info.GetValue("RoundingTime", typeof(PinableDouble));
            this.Distance = (PinableDouble)info.GetValue("Distance", typeof(PinableDouble));
            this.Position = (PinableDouble)info.GetValue("Position", typeof(PinableDouble));
            this.ConstantTime = (PinableDouble)info.GetValue("ConstantTime", typeof(PinableDouble));
            this.Duration = (PinableDouble)info.GetValue("Duration", typeof(PinableDouble));
            this.PauseTime = (PinableDouble)info.GetValue("PauseTime", typeof(PinableDouble));
            this.CumulatedTime = (PinableDouble)info.GetValue("CumulatedTime", typeof(PinableDouble));
            this.BrakeInPause = (PinableBool)info.GetValue("BrakeInPause", typeof(PinableBool));
            this.Deceleration = (PinableDouble)info.GetValue("Deceleration", typeof(PinableDouble));
            this.AccelerationTime = (PinableDouble)info.GetValue("AccelerationTime", typeof(PinableDouble));
            this.DecelerationTime = (PinableDouble)info.GetValue("DecelerationTime", typeof(PinableDouble));
            this.AdditionalMass = (PinableDouble)info.GetValue("AdditionalMass", typeof(PinableDouble));
            this.AdditionalForce = (PinableDouble)info.GetValue("AdditionalForce", typeof(PinableDouble));
            this.AdditionalInertia = (PinableDouble)info.GetValue("AdditionalInertia", typeof(PinableDouble));
            this.AdditionalTorque = (PinableDouble)info.GetValue("AdditionalTorque", typeof(PinableDouble));
            this.AdditionalAngle = (PinableDouble)info.GetValue("AdditionalAngle", typeof(PinableDouble));
            // The cast unboxes the stored value, so the stored type must match the bool written by
            // GetObjectData.
            this.IsValid = (bool)info.GetValue("IsValid", typeof(bool));
            this.Trapezoid = (PinableBool)info.GetValue("Trapezoid", typeof(PinableBool));
            this.Triangle = (PinableBool)info.GetValue("Triangle", typeof(PinableBool));
            this.Stepwise = (PinableBool)info.GetValue("Stepwise", typeof(PinableBool));
            this.IsBackWard = (PinableBool)info.GetValue("IsBackWard", typeof(PinableBool));
            this.RoundingType = (RoundingType)info.GetValue("RoundingType", typeof(RoundingType));
            this.RecalculationNeedsInCaseOfJerk = (bool)info.GetValue("RecalculationNeedsInCaseOfJerk", typeof(bool));
            this.IsProfileSelectorValid = (bool)info.GetValue("IsProfileSelectorValid", typeof(bool));
            this.IsMotionDirectionValid = (bool)info.GetValue("IsMotionDirectionValid", typeof(bool));
            this.ResultingAngle = (double)info.GetValue("ResultingAngle", typeof(double));
        }

        #endregion

        #region IEquatable<MotionProfileMovement> Members

        /// <summary>
        /// Any object that is null or not a MotionProfileMovement becomes null through as, and the
        /// typed Equals then returns false; the class is sealed, so no subtype can pass the cast.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as MotionProfileMovement);
        }

        /// <summary>
        /// Compares every property; the reference-typed parameters go through the static
        /// object.Equals, which counts two nulls as equal, one null as unequal, and otherwise calls
        /// the Equals of EditableString, PinableDouble or PinableBool.
        /// </summary>
        public bool Equals(MotionProfileMovement other)
        {
            // Key, the boolean flags, RoundingType and ResultingAngle also go through the static
            // object.Equals, which boxes both sides; for ResultingAngle, double.Equals treats NaN
            // as equal to NaN, so two movements with NaN angles compare equal here even though NaN
            // == NaN is false. Index, SumOfPins and IsValid use == directly.
            return other != null
                && Equals(this.Key, other.Key)
                && this.Index == other.Index
                && Equals(this.Name, other.Name)
                && this.SumOfPins == other.SumOfPins
                && Equals(this.MaxVelocity, other.MaxVelocity)
                && Equals(this.Acceleration, other.Acceleration)
                && Equals(this.Jerk, other.Jerk)
                && Equals(this.RoundingTime, other.RoundingTime)
                && Equals(this.Distance, other.Distance)
                && Equals(this.Position, other.Position)
                && Equals(this.ConstantTime, other.ConstantTime)
                && Equals(this.Duration, other.Duration)
                && Equals(this.PauseTime, other.PauseTime)
                && Equals(this.CumulatedTime, other.CumulatedTime)
                && Equals(this.BrakeInPause, other.BrakeInPause)
                && Equals(this.Deceleration, other.Deceleration)
                && Equals(this.AccelerationTime, other.AccelerationTime)
                && Equals(this.DecelerationTime, other.DecelerationTime)
                && Equals(this.AdditionalMass, other.AdditionalMass)
                && Equals(this.AdditionalForce, other.AdditionalForce)
                && Equals(this.AdditionalInertia, other.AdditionalInertia)
                && Equals(this.AdditionalTorque, other.AdditionalTorque)
                && Equals(this.AdditionalAngle, other.AdditionalAngle)
                && this.IsValid == other.IsValid
                && Equals(this.Trapezoid, other.Trapezoid)
                && Equals(this.Triangle, other.Triangle)
                && Equals(this.Stepwise, other.Stepwise)
                && Equals(this.IsBackWard, other.IsBackWard)
                && Equals(this.RecalculationNeedsInCaseOfJerk, other.RecalculationNeedsInCaseOfJerk)
                && Equals(this.IsProfileSelectorValid, other.IsProfileSelectorValid)
                && Equals(this.IsMotionDirectionValid, other.IsMotionDirectionValid)
                && Equals(this.RoundingType, other.RoundingType)
                && Equals(this.ResultingAngle, other.ResultingAngle);
        }

        /// <summary>
        /// Adds the same properties Equals compares, so equal instances get the same hash as long
        /// as each property type hashes consistently with its own Equals. Every property is
        /// settable, so changing one after an instance is placed in a hash set or used as a
        /// dictionary key leaves it filed under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            // HashCode.Add hashes a null reference as 0, so instances made by the parameterless
            // constructor can be hashed without error.
            HashCode hash = new HashCode();
            hash.Add(Key);
            hash.Add(Index);
            hash.Add(Name);
            hash.Add(SumOfPins);
            hash.Add(this.MaxVelocity);
            hash.Add(this.Acceleration);
            hash.Add(this.Jerk);
            hash.Add(this.RoundingTime);
            hash.Add(this.Distance);
            hash.Add(this.Position);
            hash.Add(this.ConstantTime);
            hash.Add(this.Duration);
            hash.Add(this.PauseTime);
            hash.Add(this.CumulatedTime);
            hash.Add(this.BrakeInPause);
            hash.Add(this.Deceleration);
            hash.Add(this.AccelerationTime);
            hash.Add(this.DecelerationTime);
            hash.Add(this.AdditionalMass);
            hash.Add(this.AdditionalForce);
            hash.Add(this.AdditionalInertia);
            hash.Add(this.AdditionalTorque);
            hash.Add(this.AdditionalAngle);
            hash.Add(this.IsValid);
            hash.Add(this.Trapezoid);
            hash.Add(this.Triangle);
            hash.Add(this.Stepwise);
            hash.Add(this.IsBackWard);
            // RoundingType is added here before the scratch flags, while Equals checks it after
            // them; only the set of fields has to match Equals, so the order changes the hash
            // value but not correctness.
            hash.Add(this.RoundingType);
            hash.Add(this.RecalculationNeedsInCaseOfJerk);
            hash.Add(this.IsProfileSelectorValid);
            hash.Add(this.IsMotionDirectionValid);
            hash.Add(this.ResultingAngle);

            // HashCode uses a per-process random seed, so the result differs between runs and must
            // not be stored with serialized data or compared across processes.
            return hash.ToHashCode();
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// GetObjectData is called when the instance is beeing serialized.
        /// All relevant data is needed to be added.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Same null guard as in the serialization constructor, raising ArgumentNullException
            // before any value is written.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Each property is written under its own name as key, with its declared type; these
            // keys are what the serialization constructor reads, so a key renamed here must be
            // renamed there too, and renaming it at all stops data saved under the old key from
            // being read.
            info.AddValue("Key", Key, typeof(Guid));
            info.AddValue("Index", Index, typeof(int));
            // Name and the pinable values are written as object references, so their types must
            // themselves be serializable for the object graph to be written.
            info.AddValue("Name", Name, typeof(EditableString));
            info.AddValue("SumOfPins", SumOfPins, typeof(int));
            info.AddValue("MaxVelocity", MaxVelocity, typeof(PinableDouble));
            info.AddValue("Acceleration", Acceleration, typeof(PinableDouble));
            info.AddValue("Jerk", Jerk, typeof(PinableDouble));
            info.AddValue("RoundingTime", RoundingTime, typeof(PinableDouble));
            info.AddValue("Distance", Distance, typeof(PinableDouble));
            info.AddValue("Position", Position, typeof(PinableDouble));
            info.AddValue("ConstantTime", ConstantTime, typeof(PinableDouble));
            info.AddValue("Duration", Duration, typeof(PinableDouble));
            info.AddValue("PauseTime", PauseTime, typeof(PinableDouble));
            info.AddValue("CumulatedTime", CumulatedTime, typeof(PinableDouble));
            info.AddValue("BrakeInPause", BrakeInPause, typeof(PinableBool));
            info.AddValue("Deceleration", Deceleration, typeof(PinableDouble));
            info.AddValue("AccelerationTime", AccelerationTime, typeof(PinableDouble));
            info.AddValue("DecelerationTime", DecelerationTime, typeof(PinableDouble));
            info.AddValue("AdditionalMass", AdditionalMass, typeof(PinableDouble));
            info.AddValue("AdditionalForce", AdditionalForce, typeof(PinableDouble));
            info.AddValue("AdditionalInertia", AdditionalInertia, typeof(PinableDouble));
            info.AddValue("AdditionalTorque", AdditionalTorque, typeof(PinableDouble));
            info.AddValue("AdditionalAngle", AdditionalAngle, typeof(PinableDouble));
            info.AddValue("IsValid", IsValid, typeof(bool));
            info.AddValue("Trapezoid", Trapezoid, typeof(PinableBool));
            info.AddValue("Triangle", Triangle, typeof(PinableBool));
            info.AddValue("Stepwise", Stepwise, typeof(PinableBool));
            info.AddValue("IsBackWard", IsBackWard, typeof(PinableBool));
            info.AddValue("RoundingType", RoundingType, typeof(RoundingType));
            info.AddValue("RecalculationNeedsInCaseOfJerk", RecalculationNeedsInCaseOfJerk, typeof(bool));
            info.AddValue("IsProfileSelectorValid", IsProfileSelectorValid, typeof(bool));
            info.AddValue("IsMotionDirectionValid", IsMotionDirectionValid, typeof(bool));
            // ResultingAngle is written last here and read last in the constructor, but the order
            // does not matter: SerializationInfo looks values up by key, not by position.
            info.AddValue("ResultingAngle", ResultingAngle, typeof(double));
        }

        #endregion
    }
}
