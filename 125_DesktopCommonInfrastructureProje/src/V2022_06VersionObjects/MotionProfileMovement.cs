using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_06VersionObjects
{
    /// <summary>
    /// Segment of an axis motion profile in the layout an older project file saved it in, kept so
    /// such files can still be read and migrated. Equality and hashing cover every property, and
    /// the string keys used in serialization form the stored format.
    /// </summary>
    [Serializable]
    public sealed class MotionProfileMovement : ICloneable<MotionProfileMovement>, ISerializable, IEquatable<MotionProfileMovement>
    {
        #region -- Properties --

        /// <summary>Gets or sets the key.</summary>
        /// <value>The key.</value>
        public Guid Key { get; set; }

        /// <summary>Gets or sets the index.</summary>
        /// <value>The index.</value>
        public int Index { get; set; }

        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public EditableString Name { get; set; }

        /// <summary>Gets or sets the sum of pins.</summary>
        /// <value>The sum of pins.</value>
        public int SumOfPins { get; set; }

        /// <summary>Gets or sets length of the max velocity.</summary>
        /// <value>Max velocity.</value>
        public PinableDouble MaxVelocity { get; set; }

        /// <summary>Gets or sets the acceleration.</summary>
        /// <value>The acceleration.</value>
        public PinableDouble Acceleration { get; set; }

        /// <summary>Gets or sets the jerk.</summary>
        /// <value>The jerk.</value>
        public PinableDouble Jerk { get; set; }

        /// <summary>Gets or sets length of the rounding time.</summary>
        /// <value>Rounding time.</value>
        public PinableDouble RoundingTime { get; set; }

        /// <summary>Gets or sets the distance.</summary>
        /// <value>The distance.</value>
        public PinableDouble Distance { get; set; }

        /// <summary>Gets or sets the position.</summary>
        /// <value>The position.</value>
        public PinableDouble Position { get; set; }

        /// <summary>Gets or sets length of the constant time.</summary>
        /// <value>Constant time.</value>
        public PinableDouble ConstantTime { get; set; }

        /// <summary>Gets or sets the duration.</summary>
        /// <value>The duration.</value>
        public PinableDouble Duration { get; set; }

        /// <summary>Gets or sets the dwell time.</summary>
        /// <value>The dwell time.</value>
        public PinableDouble PauseTime { get; set; }

        /// <summary>Gets or sets the time of the cumulated.</summary>
        /// <value>The cumulated time.</value>
        public PinableDouble CumulatedTime { get; set; }

        /// <summary>Gets or sets a value indicating whether [brake in dwell time].</summary>
        /// <value><c>true</c> if [brake in dwell time]; otherwise, <c>false</c>.</value>
        public PinableBool BrakeInPause { get; set; }

        /// <summary>Gets or sets the deceleration.</summary>
        /// <value>The deceleration.</value>
        public PinableDouble Deceleration { get; set; }

        /// <summary>Gets or sets length of the acceleration time.</summary>
        /// <value>Acceleration time.</value>
        public PinableDouble AccelerationTime { get; set; }

        /// <summary>Gets or sets length of the deceleration time.</summary>
        /// <value>Deceleration time.</value>
        public PinableDouble DecelerationTime { get; set; }

        /// <summary>Gets or sets the additional mass.</summary>
        /// <value>The additional mass.</value>
        public PinableDouble AdditionalMass { get; set; }

        /// <summary>Gets or sets the additional force.</summary>
        /// <value>The additional force.</value>
        public PinableDouble AdditionalForce { get; set; }

        /// <summary>Gets or sets the additional inertia.</summary>
        /// <value>The additional inertia.</value>
        public PinableDouble AdditionalInertia { get; set; }

        /// <summary>Gets or sets the additional torque.</summary>
        /// <value>The additional torque.</value>
        public PinableDouble AdditionalTorque { get; set; }

        /// <summary>Gets or sets the additional angle.</summary>
        /// <value>The additional angle.</value>
        public PinableDouble AdditionalAngle { get; set; }

        /// <summary>Gets or sets the additional force by motor.</summary>
        /// <value>The additional force by motor.</value>
        public PinableDouble AdditionalForceByMotor { get; set; }

        /// <summary>Gets or sets a value indicating whether this instance is valid.</summary>
        /// <value>
        ///   <c>true</c> if this instance is valid; otherwise, <c>false</c>.
        /// </value>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is trapezoid.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is trapezoid; otherwise, <c>false</c>.
        /// </value>
        public PinableBool? Trapezoid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is triangle.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is triangle; otherwise, <c>false</c>.
        /// </value>
        public PinableBool? Triangle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is stepwise.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is stepwise; otherwise, <c>false</c>.
        /// </value>
        public PinableBool? Stepwise { get; set; }

        /// <summary>
        /// Saved and restored under the key "IsBackWard". The index constructor starts it as false.
        /// </summary>
        public PinableBool IsBackWard { get; set; }

        /// <summary>
        /// Gets or sets the rounding type.
        /// </summary>
        /// <value>The rounding type.</value>
        public RoundingType RoundingType { get; set; }

        /// <summary>Gets or sets a value indicating whether this recalculation is needs in case of jerk.</summary>
        /// <value>
        ///   <c>true</c> if this recalculation is needs in case of jerk; otherwise, <c>false</c>.
        /// </value>
        public bool RecalculationNeedsInCaseOfJerk { get; set; }

        /// <summary>
        /// Plain bool, not pinable. The index constructor starts it as true.
        /// </summary>
        public bool IsProfileSelectorValid { get; set; }

        /// <summary>
        /// Plain bool, not pinable. The index constructor starts it as true.
        /// </summary>
        public bool IsMotionDirectionValid { get; set; }

        /// <summary>
        /// Plain double, not pinable. The index constructor starts it at 0 rather than NaN, unlike
        /// the other numeric values.
        /// </summary>
        public double ResultingAngle { get; set; }

        #endregion

        #region -- Con-/Destructors --

        /// <summary>
        /// Deep copy of every property. Name and all non-nullable pinable values are dereferenced
        /// here, so they must be set first, as the index and deserialization constructors do. On an
        /// instance from the parameterless constructor this throws NullReferenceException. Only
        /// Trapezoid, Triangle and Stepwise may be null.
        /// </summary>
        public MotionProfileMovement Clone()
        {
            // Key is copied, not regenerated, so the copy keeps the same identity as the source.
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
                AdditionalForceByMotor = AdditionalForceByMotor.Clone(),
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

        /// <summary>Initializes a new instance of the <see cref="MotionProfileMovement"/> class..</summary>
        public MotionProfileMovement()
        {
        }

        /// <summary>
        /// Builds a fresh segment at the given position. Key stays Guid.Empty until a caller
        /// assigns one.
        /// </summary>
        public MotionProfileMovement(int index)
        {
            Index = index;
            Name = new EditableString(string.Empty, true);
            SumOfPins = 3;
            // Every double starts as NaN, not zero. Code reading these values cannot assume a
            // number until one is assigned.
            MaxVelocity = new PinableDouble(double.NaN, true, true);
            Acceleration = new PinableDouble(double.NaN, true, true);
            Jerk = new PinableDouble(double.NaN, false, false);
            RoundingTime = new PinableDouble(double.NaN, false, false);
            Distance = new PinableDouble(double.NaN, true, true);
            Position = new PinableDouble(double.NaN, false, false);
            ConstantTime = new PinableDouble(double.NaN, false, false);
            Duration = new PinableDouble(double.NaN, false, true);
            PauseTime = new PinableDouble(double.NaN, true, false);
            CumulatedTime = new PinableDouble(double.NaN, false, false);
            BrakeInPause = new PinableBool(false, false);
            Deceleration = new PinableDouble(double.NaN, false, false);
            AccelerationTime = new PinableDouble(double.NaN, false, false);
            DecelerationTime = new PinableDouble(double.NaN, false, false);
            AdditionalMass = new PinableDouble(double.NaN, true, false);
            AdditionalForce = new PinableDouble(double.NaN, true, false);
            AdditionalInertia = new PinableDouble(double.NaN, true, false);
            AdditionalTorque = new PinableDouble(double.NaN, true, false);
            AdditionalAngle = new PinableDouble(double.NaN, true, false);
            AdditionalForceByMotor = new PinableDouble(double.NaN, true, false);
            Trapezoid = new PinableBool(false, true);
            Triangle = new PinableBool(false, true);
            Stepwise = new PinableBool(false, true);
            // A fresh segment reports itself valid even though its values are still NaN. IsValid
            // is set directly here and is not derived from the values.
            IsValid = true;
            IsBackWard = new PinableBool(false, true);
            RoundingType = RoundingType.None;
            RecalculationNeedsInCaseOfJerk = false;
            IsProfileSelectorValid = true;
            IsMotionDirectionValid = true;
            ResultingAngle = 0d;
        }

        /// <summary>Called by the constructor to deserialize an object.</summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public MotionProfileMovement(SerializationInfo info, StreamingContext context)
        {
            // Each key must match the one written in GetObjectData exactly. GetValue throws
            // SerializationException for a missing key, so a renamed or dropped entry makes older
            // files unreadable. The `!` only silences nullability warnings. A null stored under a
            // value-type key still throws when it is unboxed.
            Key = (Guid)info.GetValue("Key", typeof(Guid))!;
            Index = (int)info.GetValue("Index", typeof(int))!;
            Name = (EditableString)info.GetValue("Name", typeof(EditableString))!;
            SumOfPins = (int)info.GetValue("SumOfPins", typeof(int))!;
            MaxVelocity = (PinableDouble)info.GetValue("MaxVelocity", typeof(PinableDouble))!; // Vmax
            Acceleration = (PinableDouble)info.GetValue("Acceleration", typeof(PinableDouble))!;
            Jerk = (PinableDouble)info.GetValue("Jerk", typeof(PinableDouble))!;
            RoundingTime = (PinableDouble)info.GetValue("RoundingTime", typeof(PinableDouble))!; // tr
            Distance = (PinableDouble)info.GetValue("Distance", typeof(PinableDouble))!;
            Position = (PinableDouble)info.GetValue("Position", typeof(PinableDouble))!; // Dtotal
            ConstantTime = (PinableDouble)info.GetValue("ConstantTime", typeof(PinableDouble))!;
            Duration = (PinableDouble)info.GetValue("Duration", typeof(PinableDouble))!; // ttotal
            PauseTime = (PinableDouble)info.GetValue("PauseTime", typeof(PinableDouble))!; // tpause
            CumulatedTime = (PinableDouble)info.GetValue("CumulatedTime", typeof(PinableDouble))!; // t*
            BrakeInPause = (PinableBool)info.GetValue("BrakeInPause", typeof(PinableBool))!;
            Deceleration = (PinableDouble)info.GetValue("Deceleration", typeof(PinableDouble))!;
            AccelerationTime = (PinableDouble)info.GetValue("AccelerationTime", typeof(PinableDouble))!;
            DecelerationTime = (PinableDouble)info.GetValue("DecelerationTime", typeof(PinableDouble))!;
            AdditionalMass = (PinableDouble)info.GetValue("AdditionalMass", typeof(PinableDouble))!;
            AdditionalForce = (PinableDouble)info.GetValue("AdditionalForce", typeof(PinableDouble))!;
            AdditionalInertia = (PinableDouble)info.GetValue("AdditionalInertia", typeof(PinableDouble))!;
            AdditionalTorque = (PinableDouble)info.GetValue("AdditionalTorque", typeof(PinableDouble))!;
            AdditionalAngle = (PinableDouble)info.GetValue("AdditionalAngle", typeof(PinableDouble))!;
            AdditionalForceByMotor = (PinableDouble)info.GetValue("AdditionalForceByMotor", typeof(PinableDouble))!;
            // A null stored for Trapezoid, Triangle or Stepwise passes the cast and stays null,
            // matching the nullable properties.
            Trapezoid = (PinableBool)info.GetValue("Trapezoid", typeof(PinableBool))!;
            Triangle = (PinableBool)info.GetValue("Triangle", typeof(PinableBool))!;
            Stepwise = (PinableBool)info.GetValue("Stepwise", typeof(PinableBool))!;
            // Unboxing requires the stored value to be a non-null bool. Any other stored type
            // throws here.
            IsValid = (bool)info.GetValue("IsValid", typeof(bool))!;
            IsBackWard = (PinableBool)info.GetValue("IsBackWard", typeof(PinableBool))!;
            RoundingType = (RoundingType)info.GetValue("RoundingType", typeof(RoundingType))!;
            RecalculationNeedsInCaseOfJerk = (bool)info.GetValue("RecalculationNeedsInCaseOfJerk", typeof(bool))!;
            IsProfileSelectorValid = (bool)info.GetValue("IsProfileSelectorValid", typeof(bool))!;
            IsMotionDirectionValid = (bool)info.GetValue("IsMotionDirectionValid", typeof(bool))!;
            ResultingAngle = (double)info.GetValue("ResultingAngle", typeof(double))!;
        }

        #endregion

        #region -- Methods --

        /// <summary>
        /// Routes through the typed overload. Null or an object of another type gives false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            return Equals(obj as MotionProfileMovement);
        }

        /// <summary>
        /// Compares every property one by one. There is no reference-equality shortcut, so an
        /// instance compared with itself still walks all of them. Reference-typed members go
        /// through static object.Equals, which treats two nulls as equal and one null as unequal.
        /// </summary>
        public bool Equals(MotionProfileMovement? other)
        {
            // ResultingAngle is compared with Equals on boxed doubles. Unlike ==, this treats two
            // NaN values as equal.
            return other != null &&
                    Equals(Key, other.Key) &&
                    Index == other.Index &&
                    Equals(Name, other.Name) &&
                    SumOfPins == other.SumOfPins &&
                    Equals(MaxVelocity, other.MaxVelocity) &&
                    Equals(Acceleration, other.Acceleration) &&
                    Equals(Jerk, other.Jerk) &&
                    Equals(RoundingTime, other.RoundingTime) &&
                    Equals(Distance, other.Distance) &&
                    Equals(Position, other.Position) &&
                    Equals(ConstantTime, other.ConstantTime) &&
                    Equals(Duration, other.Duration) &&
                    Equals(PauseTime, other.PauseTime) &&
                    Equals(CumulatedTime, other.CumulatedTime) &&
                    Equals(BrakeInPause, other.BrakeInPause) &&
                    Equals(Deceleration, other.Deceleration) &&
                    Equals(AccelerationTime, other.AccelerationTime) &&
                    Equals(DecelerationTime, other.DecelerationTime) &&
                    Equals(AdditionalMass, other.AdditionalMass) &&
                    Equals(AdditionalForce, other.AdditionalForce) &&
                    Equals(AdditionalInertia, other.AdditionalInertia) &&
                    Equals(AdditionalTorque, other.AdditionalTorque) &&
                    Equals(AdditionalAngle, other.AdditionalAngle) &&
                    Equals(AdditionalForceByMotor, other.AdditionalForceByMotor) &&
                    IsValid == other.IsValid &&
                    Equals(Trapezoid, other.Trapezoid) &&
                    Equals(Triangle, other.Triangle) &&
                    Equals(Stepwise, other.Stepwise) &&
                    Equals(IsBackWard, other.IsBackWard) &&
                    Equals(RoundingType, other.RoundingType) &&
                    RecalculationNeedsInCaseOfJerk == other.RecalculationNeedsInCaseOfJerk &&
                    IsProfileSelectorValid == other.IsProfileSelectorValid &&
                    IsMotionDirectionValid == other.IsMotionDirectionValid &&
                    Equals(ResultingAngle, other.ResultingAngle);
        }

        /// <summary>
        /// Must hash exactly the properties Equals compares. A property added to one and not the
        /// other breaks the rule that equal objects have equal hashes. All hashed properties are
        /// mutable, so changing one while the instance is a key in a dictionary or set makes it
        /// unreachable there. HashCode.Add accepts null members.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new();
            hash.Add(Key);
            hash.Add(Index);
            hash.Add(Name);
            hash.Add(SumOfPins);
            hash.Add(MaxVelocity);
            hash.Add(Acceleration);
            hash.Add(Jerk);
            hash.Add(RoundingTime);
            hash.Add(Distance);
            hash.Add(Position);
            hash.Add(ConstantTime);
            hash.Add(Duration);
            hash.Add(PauseTime);
            hash.Add(CumulatedTime);
            hash.Add(BrakeInPause);
            hash.Add(Deceleration);
            hash.Add(AccelerationTime);
            hash.Add(DecelerationTime);
            hash.Add(AdditionalMass);
            hash.Add(AdditionalForce);
            hash.Add(AdditionalInertia);
            hash.Add(AdditionalTorque);
            hash.Add(AdditionalAngle);
            hash.Add(AdditionalForceByMotor);
            hash.Add(IsValid);
            hash.Add(Trapezoid);
            hash.Add(Triangle);
            hash.Add(Stepwise);
            hash.Add(IsBackWard);
            hash.Add(RoundingType);
            hash.Add(RecalculationNeedsInCaseOfJerk);
            hash.Add(IsProfileSelectorValid);
            hash.Add(IsMotionDirectionValid);
            hash.Add(ResultingAngle);
            return hash.ToHashCode();
        }

        /// <summary>Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with the data needed to serialize the target object.</summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext" />) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.</exception>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // SerializationInfo is required. Without this check the first AddValue would fail with
            // a NullReferenceException instead of a clear argument error.
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            // The string keys written here are the saved format and must stay in step with the
            // deserialization constructor. Renaming a property must not change its key, or files
            // written earlier cannot be read back.
            info.AddValue("Key", Key, typeof(Guid));
            info.AddValue("Index", Index, typeof(int));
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
            info.AddValue("AdditionalForceByMotor", AdditionalForceByMotor, typeof(PinableDouble));
            info.AddValue("IsValid", IsValid, typeof(bool));
            // Trapezoid, Triangle and Stepwise may be null. The null is stored as is and read back
            // as null.
            info.AddValue("Trapezoid", Trapezoid, typeof(PinableBool));
            info.AddValue("Triangle", Triangle, typeof(PinableBool));
            info.AddValue("Stepwise", Stepwise, typeof(PinableBool));
            info.AddValue("IsBackWard", IsBackWard, typeof(PinableBool));
            info.AddValue("RoundingType", RoundingType, typeof(RoundingType));
            info.AddValue("RecalculationNeedsInCaseOfJerk", RecalculationNeedsInCaseOfJerk, typeof(bool));
            info.AddValue("IsProfileSelectorValid", IsProfileSelectorValid, typeof(bool));
            info.AddValue("IsMotionDirectionValid", IsMotionDirectionValid, typeof(bool));
            info.AddValue("ResultingAngle", ResultingAngle, typeof(double));
        }
        #endregion
    }
}
