/*
 * Describes one movement of a motion profile: a key, an index, a name, a pin sum, a rounding type,
 * a set of PinableDouble and PinableBool values, and several status flags. The index constructor
 * fills every property except Key with starting values. The parameterless constructor leaves
 * reference properties null, and Clone uses it before setting every property. Clone, Equals,
 * GetHashCode, the serialization constructor and GetObjectData each handle all 32 properties, and
 * the last two must use the same entry names. MotionProfile keeps these movements in a list and
 * compares them either through Equals or field by field in its ValueEquals.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_11VersionObjects {
    using System;
    using System.Runtime.Serialization;
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.Enums;

    /// <summary>
    /// With [Serializable] and ISerializable, formatters rebuild a movement through the
    /// SerializationInfo constructor below and write it through GetObjectData.
    /// </summary>
    [Serializable]
    public class MotionProfileMovement : ICloneable<MotionProfileMovement>, ISerializable, IEquatable<MotionProfileMovement> {
        /// <summary>
        /// Neither constructor sets Key, so it keeps the Guid default until a caller or
        /// deserialization assigns one. Clone copies it unchanged, and both Equals and
        /// MotionProfile.ValueEquals require equal keys, so two movements with the same values but
        /// different keys differ.
        /// </summary>
        public Guid Key { get; set; }

        /// <summary>
        /// Gets or sets the movement index.
        /// </summary>
        /// <value>Movement index.</value>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets movement name.
        /// </summary>
        /// <value>Movement name.</value>
        public EditableString Name { get; set; }

        /// <summary>
        /// Gets or sets the index of the sum pin.
        /// </summary>
        /// <value>The index of the sum pin.</value>
        public int SumOfPins { get; set; }

        /// <summary>
        /// Gets or sets the maximum velocity.
        /// </summary>
        /// <value>The maximum velocity.</value>
        public PinableDouble MaxVelocity { get; set; }

        /// <summary>
        /// Gets or sets the acceleration.
        /// </summary>
        /// <value>The acceleration.</value>
        public PinableDouble Acceleration { get; set; }

        /// <summary>
        /// Gets or sets the jerk
        /// </summary>
        /// <value>The jerk</value>
        public PinableDouble Jerk { get; set; }

        /// <summary>
        /// Gets or sets the rounding time
        /// </summary>
        /// <value>The rounding time</value>
        public PinableDouble RoundingTime { get; set; }

        /// <summary>
        /// Gets or sets the distance.
        /// </summary>
        /// <value>The distance.</value>
        public PinableDouble Distance { get; set; }

        /// <summary>
        /// Gets or sets the position
        /// </summary>
        /// <value>The position</value>
        public PinableDouble Position { get; set; }

        /// <summary>
        /// Gets or sets the constant time.
        /// </summary>
        /// <value>The constant time.</value>
        public PinableDouble ConstantTime { get; set; }

        /// <summary>
        /// Gets or sets the process time.
        /// </summary>
        /// <value>The process time.</value>
        public PinableDouble Duration { get; set; }

        /// <summary>
        /// Gets or sets the pause time.
        /// </summary>
        /// <value>The pause time.</value>
        public PinableDouble PauseTime { get; set; }

        /// <summary>
        /// Gets or sets the cumulated time.
        /// </summary>
        /// <value>The cumulated time.</value>
        public PinableDouble CumulatedTime { get; set; }

        /// <summary>
        /// Gets or sets the brake in pause setting
        /// </summary>
        /// <value>brake in pause setting</value>
        public PinableBool BrakeInPause { get; set; }

        /// <summary>
        /// Gets or sets the deceleration.
        /// </summary>
        /// <value>The deceleration.</value>
        public PinableDouble Deceleration { get; set; }

        /// <summary>
        /// Gets or sets the acceleration time.
        /// </summary>
        /// <value>The acceleration time.</value>
        public PinableDouble AccelerationTime { get; set; }

        /// <summary>
        /// Gets or sets the deceleration time.
        /// </summary>
        /// <value>The deceleration time.</value>
        public PinableDouble DecelerationTime { get; set; }

        /// <summary>
        /// Gets or sets the additional mass.
        /// </summary>
        /// <value>The additional mass.</value>
        public PinableDouble AdditionalMass { get; set; }

        /// <summary>
        /// This property and the three below start at NaN in the index constructor, are cloned,
        /// serialized, hashed and compared like the other pinable values, and are among the values
        /// MotionProfile.HasDifferentNaN tests.
        /// </summary>
        public PinableDouble AdditionalForce { get; set; }

        public PinableDouble AdditionalInertia { get; set; }

        public PinableDouble AdditionalTorque { get; set; }

        public PinableDouble AdditionalAngle { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets the trapezoid profile key.
        /// </summary>
        /// <value>ProfileKey.</value>
        public PinableBool Trapezoid { get; set; }

        /// <summary>
        /// Gets or sets the triangle profile key.
        /// </summary>
        /// <value>ProfileKey.</value>
        public PinableBool Triangle { get; set; }

        /// <summary>Gets or sets the stepwise profile key.</summary>
        public PinableBool Stepwise { get; set; }

        /// <summary>
        /// Gets or sets direction of movement
        /// </summary>
        public PinableBool IsBackWard { get; set; }

        /// <summary>
        /// Gets or sets type of rouding
        /// </summary>
        public RoundingType RoundingType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the movement needs recalculation
        /// </summary>
        public bool RecalculationNeedsInCaseOfJerk { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the profile selector is valid.
        /// </summary>
        public bool IsProfileSelectorValid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the motion direction is valid.
        /// </summary>
        public bool IsMotionDirectionValid { get; set; }

        /// <summary>
        /// Builds the copy with the parameterless constructor and an initializer that sets all 32
        /// properties. Value-type members are copied and each reference member goes through its own
        /// Clone. Only Trapezoid, Triangle and Stepwise use ?., so a null there stays null. A null
        /// Name, IsBackWard or pinable double throws NullReferenceException, as it does for an
        /// instance made with the parameterless constructor and never filled.
        /// </summary>
        public MotionProfileMovement Clone() {
            return new MotionProfileMovement {
                Key = this.Key,
                Index = this.Index,
                Name = this.Name.Clone(),
                SumOfPins = this.SumOfPins,
                RoundingType = this.RoundingType,
                MaxVelocity = this.MaxVelocity.Clone(),
                Acceleration = this.Acceleration.Clone(),
                Jerk = this.Jerk.Clone(),
                RoundingTime = this.RoundingTime.Clone(),
                Distance = this.Distance.Clone(),
                Position = this.Position.Clone(),
                ConstantTime = this.ConstantTime.Clone(),
                Duration = this.Duration.Clone(),
                PauseTime = this.PauseTime.Clone(),
                CumulatedTime = this.CumulatedTime.Clone(),
                BrakeInPause = this.BrakeInPause.Clone(),
                Deceleration = this.Deceleration.Clone(),
                AccelerationTime = this.AccelerationTime.Clone(),
                DecelerationTime = this.DecelerationTime.Clone(),
                AdditionalMass = this.AdditionalMass.Clone(),
                AdditionalTorque = this.AdditionalTorque.Clone(),
                AdditionalInertia = this.AdditionalInertia.Clone(),
                AdditionalForce = this.AdditionalForce.Clone(),
                AdditionalAngle = this.AdditionalAngle.Clone(),
                IsValid = this.IsValid,
                Trapezoid = this.Trapezoid?.Clone(),
                Triangle = this.Triangle?.Clone(),
                Stepwise = this.Stepwise?.Clone(),
                IsBackWard = this.IsBackWard.Clone(),
                RecalculationNeedsInCaseOfJerk = this.RecalculationNeedsInCaseOfJerk,
                IsProfileSelectorValid = this.IsProfileSelectorValid,
                IsMotionDirectionValid = this.IsMotionDirectionValid,
            };
        }

        /// <inheritdoc/>
        public MotionProfileMovement() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotionProfileMovement"/> class.
        /// </summary>
        /// <param name="index">The movement index.</param>
        public MotionProfileMovement(int index) {
            // Sets every property except Key. Every PinableDouble starts at double.NaN, the state
            // that MotionProfile.HasDifferentNaN inspects.
            this.Index = index;
            // Name gets a non-null EditableString, so Clone and MotionProfile.ValueEquals, which
            // call Name.Clone and Name.Equals, do not meet a null here.
            this.Name = new EditableString(string.Empty, true);
            this.SumOfPins = 3;
            // MaxVelocity, Acceleration and Distance are the only doubles created with both flags
            // true. The flag pairs differ per property and are passed to PinableDouble as written.
            this.MaxVelocity = new PinableDouble(double.NaN, true, true);
            this.Acceleration = new PinableDouble(double.NaN, true, true);
            this.Jerk = new PinableDouble(double.NaN, false, false);
            this.RoundingTime = new PinableDouble(double.NaN, false, false);
            this.Distance = new PinableDouble(double.NaN, true, true);
            this.Position = new PinableDouble(double.NaN, false, false);
            this.ConstantTime = new PinableDouble(double.NaN, false, false);
            this.Duration = new PinableDouble(double.NaN, false, true);
            this.PauseTime = new PinableDouble(double.NaN, true, false);
            this.CumulatedTime = new PinableDouble(double.NaN, false, false);
            // BrakeInPause is the only PinableBool created with false as its second argument,
            // while Trapezoid, Triangle, Stepwise and IsBackWard get true.
            this.BrakeInPause = new PinableBool(false, false);
            this.Deceleration = new PinableDouble(double.NaN, false, false);
            this.AccelerationTime = new PinableDouble(double.NaN, false, false);
            this.DecelerationTime = new PinableDouble(double.NaN, false, false);
            // The five Additional values share the pair (true, false), which PauseTime also uses.
            this.AdditionalMass = new PinableDouble(double.NaN, true, false);
            this.AdditionalForce = new PinableDouble(double.NaN, true, false);
            this.AdditionalInertia = new PinableDouble(double.NaN, true, false);
            this.AdditionalTorque = new PinableDouble(double.NaN, true, false);
            this.AdditionalAngle = new PinableDouble(double.NaN, true, false);
            this.Trapezoid = new PinableBool(false, true);
            this.Triangle = new PinableBool(false, true);
            this.Stepwise = new PinableBool(false, true);
            // The validity flags start true and RecalculationNeedsInCaseOfJerk starts false. None
            // of these takes part in MotionProfile.ValueEquals, but all take part in Equals and
            // GetHashCode.
            this.IsValid = true;
            this.IsBackWard = new PinableBool(false, true);
            // RoundingType starts at None. ValueEquals compares it with != and Equals compares it
            // through object.Equals on the boxed enum.
            this.RoundingType = RoundingType.None;
            this.RecalculationNeedsInCaseOfJerk = false;
            this.IsProfileSelectorValid = true;
            this.IsMotionDirectionValid = true;
        }

        /// <summary>
        /// For serialization
        /// </summary>
        /// <param name="info">Serialized input info</param>
        /// <param name="context">Serialized streaming context</param>
        public MotionProfileMovement(SerializationInfo info, StreamingContext context) {
            // Reads all 32 entries by the names GetObjectData writes. A missing name makes
            // GetValue throw SerializationException, so stored data lacking any one of these
            // entries cannot be read here. Each cast requires the entry to hold the stated type.
            this.Key = (Guid) info.GetValue("Key", typeof(Guid));
            this.Index = (int) info.GetValue("Index", typeof(int));
            // Name and the pinable values come back as the stream held them, including null. A
            // deserialized movement can therefore carry nulls that the index constructor never
            // produces, and Clone or ValueEquals would then throw.
            this.Name = (EditableString) info.GetValue("Name", typeof(EditableString));
            this.SumOfPins = (int) info.GetValue("SumOfPins", typeof(int));
            this.MaxVelocity = (PinableDouble) info.GetValue("MaxVelocity", typeof(PinableDouble));
            this.Acceleration = (PinableDouble) info.GetValue("Acceleration", typeof(PinableDouble));
            this.Jerk = (PinableDouble) info.GetValue("Jerk", typeof(PinableDouble));
            this.RoundingTime = (PinableDouble) info.GetValue("RoundingTime", typeof(PinableDouble));
            this.Distance = (PinableDouble) info.GetValue("Distance", typeof(PinableDouble));
            this.Position = (PinableDouble) info.GetValue("Position", typeof(PinableDouble));
            this.ConstantTime = (PinableDouble) info.GetValue("ConstantTime", typeof(PinableDouble));
            this.Duration = (PinableDouble) info.GetValue("Duration", typeof(PinableDouble));
            this.PauseTime = (PinableDouble) info.GetValue("PauseTime", typeof(PinableDouble));
            this.CumulatedTime = (PinableDouble) info.GetValue("CumulatedTime", typeof(PinableDouble));
            this.BrakeInPause = (PinableBool) info.GetValue("BrakeInPause", typeof(PinableBool));
            this.Deceleration = (PinableDouble) info.GetValue("Deceleration", typeof(PinableDouble));
            this.AccelerationTime = (PinableDouble) info.GetValue("AccelerationTime", typeof(PinableDouble));
            this.DecelerationTime = (PinableDouble) info.GetValue("DecelerationTime", typeof(PinableDouble));
            this.AdditionalMass = (PinableDouble) info.GetValue("AdditionalMass", typeof(PinableDouble));
            this.AdditionalForce = (PinableDouble) info.GetValue("AdditionalForce", typeof(PinableDouble));
            this.AdditionalInertia = (PinableDouble) info.GetValue("AdditionalInertia", typeof(PinableDouble));
            this.AdditionalTorque = (PinableDouble) info.GetValue("AdditionalTorque", typeof(PinableDouble));
            this.AdditionalAngle = (PinableDouble) info.GetValue("AdditionalAngle", typeof(PinableDouble));
            this.Trapezoid = (PinableBool) info.GetValue("Trapezoid", typeof(PinableBool));
            this.Triangle = (PinableBool) info.GetValue("Triangle", typeof(PinableBool));
            this.Stepwise = (PinableBool) info.GetValue("Stepwise", typeof(PinableBool));
            this.IsValid = (bool) info.GetValue("IsValid", typeof(bool));
            this.IsBackWard = (PinableBool) info.GetValue("IsBackWard", typeof(PinableBool));
            this.RoundingType = (RoundingType) info.GetValue("RoundingType", typeof(RoundingType));
            this.RecalculationNeedsInCaseOfJerk = (bool) info.GetValue("RecalculationNeedsInCaseOfJerk", typeof(bool));
            this.IsProfileSelectorValid = (bool) info.GetValue("IsProfileSelectorValid", typeof(bool));
            this.IsMotionDirectionValid = (bool) info.GetValue("IsMotionDirectionValid", typeof(bool));
        }

        /// <inheritdoc/>
        public override bool Equals(object obj) {
            // The as cast maps null and objects of other types to null, which the typed overload
            // answers with false.
            return this.Equals(obj as MotionProfileMovement);
        }

        /// <inheritdoc/>
        public bool Equals(MotionProfileMovement other) {
            // Compares all 32 properties. The static object.Equals(a, b) calls treat two nulls as
            // equal and one null as unequal before calling the instance Equals. So, unlike
            // MotionProfile.ValueEquals, this method does not throw on null members, and the
            // Equals(object) of Guid, the enum and the pinable types decides each member.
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
                   && Equals(this.RoundingType, other.RoundingType)
                   && this.RecalculationNeedsInCaseOfJerk == other.RecalculationNeedsInCaseOfJerk
                   && this.IsProfileSelectorValid == other.IsProfileSelectorValid
                   && this.IsMotionDirectionValid == other.IsMotionDirectionValid;
        }

        /// <inheritdoc/>
        public override int GetHashCode() {
            // Adds the same 32 properties that Equals compares, so reordering or dropping an Add
            // changes every hash. HashCode.Add uses the default equality comparer, which gives 0
            // for a null member. System.HashCode is seeded per process, so the result differs
            // between runs and must not be persisted.
            HashCode hashCode;
            hashCode = default(HashCode);
            hashCode.Add<Guid>(Key);
            hashCode.Add<int>(Index);
            hashCode.Add<EditableString>(Name);
            hashCode.Add<int>(SumOfPins);
            hashCode.Add<PinableDouble>(MaxVelocity);
            hashCode.Add<PinableDouble>(Acceleration);
            hashCode.Add<PinableDouble>(Jerk);
            hashCode.Add<PinableDouble>(RoundingTime);
            hashCode.Add<PinableDouble>(Distance);
            hashCode.Add<PinableDouble>(Position);
            hashCode.Add<PinableDouble>(ConstantTime);
            hashCode.Add<PinableDouble>(Duration);
            hashCode.Add<PinableDouble>(PauseTime);
            hashCode.Add<PinableDouble>(CumulatedTime);
            hashCode.Add<PinableBool>(BrakeInPause);
            hashCode.Add<PinableDouble>(Deceleration);
            hashCode.Add<PinableDouble>(AccelerationTime);
            hashCode.Add<PinableDouble>(DecelerationTime);
            hashCode.Add<PinableDouble>(AdditionalMass);
            hashCode.Add<PinableDouble>(AdditionalForce);
            hashCode.Add<PinableDouble>(AdditionalInertia);
            hashCode.Add<PinableDouble>(AdditionalTorque);
            hashCode.Add<PinableDouble>(AdditionalAngle);
            hashCode.Add<bool>(IsValid);
            hashCode.Add<PinableBool>(Trapezoid);
            hashCode.Add<PinableBool>(Triangle);
            hashCode.Add<PinableBool>(Stepwise);
            hashCode.Add<PinableBool>(IsBackWard);
            hashCode.Add<RoundingType>(RoundingType);
            hashCode.Add<bool>(RecalculationNeedsInCaseOfJerk);
            hashCode.Add<bool>(IsProfileSelectorValid);
            hashCode.Add<bool>(IsMotionDirectionValid);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Implement from <see cref="ISerializable"/>.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Rejects a null info before writing any entry.
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            // Entry names must match those the serialization constructor reads. A new property has
            // to be added here, there, and in Clone, Equals and GetHashCode to keep all five in
            // step.
            info.AddValue("Key", this.Key, typeof(Guid));
            info.AddValue("Index", this.Index, typeof(int));
            // Name and the pinable members are written as objects under their declared types, so a
            // null member is stored as null and read back as null.
            info.AddValue("Name", this.Name, typeof(EditableString));
            info.AddValue("SumOfPins", this.SumOfPins, typeof(int));
            info.AddValue("MaxVelocity", this.MaxVelocity, typeof(PinableDouble));
            info.AddValue("Acceleration", this.Acceleration, typeof(PinableDouble));
            info.AddValue("Jerk", this.Jerk, typeof(PinableDouble));
            info.AddValue("RoundingTime", this.RoundingTime, typeof(PinableDouble));
            info.AddValue("Distance", this.Distance, typeof(PinableDouble));
            info.AddValue("Position", this.Position, typeof(PinableDouble));
            info.AddValue("ConstantTime", this.ConstantTime, typeof(PinableDouble));
            info.AddValue("Duration", this.Duration, typeof(PinableDouble));
            info.AddValue("PauseTime", this.PauseTime, typeof(PinableDouble));
            info.AddValue("CumulatedTime", this.CumulatedTime, typeof(PinableDouble));
            info.AddValue("BrakeInPause", this.BrakeInPause, typeof(PinableBool));
            info.AddValue("Deceleration", this.Deceleration, typeof(PinableDouble));
            info.AddValue("AccelerationTime", this.AccelerationTime, typeof(PinableDouble));
            info.AddValue("DecelerationTime", this.DecelerationTime, typeof(PinableDouble));
            info.AddValue("AdditionalMass", this.AdditionalMass, typeof(PinableDouble));
            info.AddValue("AdditionalForce", this.AdditionalForce, typeof(PinableDouble));
            info.AddValue("AdditionalInertia", this.AdditionalInertia, typeof(PinableDouble));
            info.AddValue("AdditionalTorque", this.AdditionalTorque, typeof(PinableDouble));
            info.AddValue("AdditionalAngle", this.AdditionalAngle, typeof(PinableDouble));
            info.AddValue("IsValid", this.IsValid, typeof(bool));
            info.AddValue("Trapezoid", this.Trapezoid, typeof(PinableBool));
            info.AddValue("Triangle", this.Triangle, typeof(PinableBool));
            info.AddValue("Stepwise", this.Stepwise, typeof(PinableBool));
            info.AddValue("IsBackWard", this.IsBackWard, typeof(PinableBool));
            // RoundingType is written with its enum type so the constructor's cast back to
            // RoundingType matches the stored value.
            info.AddValue("RoundingType", this.RoundingType, typeof(RoundingType));
            info.AddValue("RecalculationNeedsInCaseOfJerk", this.RecalculationNeedsInCaseOfJerk, typeof(bool));
            info.AddValue("IsProfileSelectorValid", this.IsProfileSelectorValid, typeof(bool));
            info.AddValue("IsMotionDirectionValid", this.IsMotionDirectionValid, typeof(bool));
        }
    }
}
