/*
 * Describes one movement of a motion profile as pinnable numeric values, pinnable flags, plain
 * identifiers and validity flags, and gives it copying, named-entry binary serialization, value
 * equality and hashing. The index constructor builds a complete starting movement with NaN
 * numbers, while the parameterless one leaves every reference property null for an object
 * initializer to fill. Clone, Equals, GetHashCode, GetObjectData and the serialization constructor
 * each go through every property. A new property must therefore be added to all five to be copied,
 * compared, hashed and saved.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_09VersionObjects
{
    /// <summary>
    /// As an ISerializable type, GetObjectData writes each property as a named entry, and the
    /// (SerializationInfo, StreamingContext) constructor reads the same names back.
    /// </summary>
    [Serializable]
    public class MotionProfileMovement : Shared.Common.DomainModel.ICloneable<MotionProfileMovement>,
        ISerializable, IEquatable<MotionProfileMovement>
    {
        /// <summary>
        /// Neither the parameterless nor the index constructor sets Key, so it stays Guid.Empty
        /// until assigned. Equals and GetHashCode include it, so movements with different Keys are
        /// never equal even when every other value matches.
        /// </summary>
        public Guid Key { get; set; }
        public int Index { get; set; }
        public EditableString Name { get; set; }
        /// <summary>
        /// Plain int that the index constructor sets to 3 whatever the index; it is copied and
        /// compared directly.
        /// </summary>
        public int SumOfPins { get; set; }

        /// <summary>
        /// These pinnable numbers are reference objects. Clone copies each with its own Clone, and
        /// Equals compares each through its type's own equality.
        /// </summary>
        public PinableDouble MaxVelocity { get; set; }
        public PinableDouble Acceleration { get; set; }
        public PinableDouble Jerk { get; set; }
        public PinableDouble RoundingTime { get; set; }

        public PinableDouble Distance { get; set; }
        public PinableDouble Position { get; set; }

        public PinableDouble ConstantTime { get; set; }
        public PinableDouble Duration { get; set; }
        public PinableDouble PauseTime { get; set; }
        public PinableDouble CumulatedTime { get; set; }
        public PinableBool BrakeInPause { get; set; }
        public PinableDouble Deceleration { get; set; }
        public PinableDouble AccelerationTime { get; set; }
        public PinableDouble DecelerationTime { get; set; }
        public PinableDouble AdditionalMass { get; set; }
        public PinableDouble AdditionalForce { get; set; }
        public PinableDouble AdditionalInertia { get; set; }
        public PinableDouble AdditionalTorque { get; set; }
        public PinableDouble AdditionalAngle { get; set; }
        /// <summary>
        /// Starts true in the index constructor; the parameterless constructor leaves it false.
        /// </summary>
        public bool IsValid { get; set; }
        public PinableBool Trapezoid { get; set; }
        public PinableBool Triangle { get; set; }
        public PinableBool Stepwise { get; set; }
        public PinableBool IsBackWard { get; set; }
        /// <summary>
        /// Enum copied by value. The index constructor sets None, while the parameterless
        /// constructor leaves the enum's default value.
        /// </summary>
        public RoundingType RoundingType { get; set; }
        /// <summary>
        /// These three plain flags are copied, compared, hashed and serialized like the rest. The
        /// index constructor sets this one to false and the other two to true.
        /// </summary>
        public bool RecalculationNeedsInCaseOfJerk { get; set; }
        public bool IsProfileSelectorValid { get; set; }
        public bool IsMotionDirectionValid { get; set; }


        /// <summary>
        /// Value-type members, Key included, are assigned directly, and every reference member is
        /// replaced by its own Clone, so the copy keeps the original's Key. Trapezoid, Triangle and
        /// Stepwise go through ?., so a null one stays null in the copy. Name and every other
        /// pinnable member are cloned with no check and must be non-null: cloning a movement from
        /// the parameterless constructor throws NullReferenceException on Name.
        /// </summary>
        public MotionProfileMovement Clone()
        {
            return new MotionProfileMovement()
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
            };
        }

        /// <summary>
        /// Leaves Key as Guid.Empty, Index as 0, every reference property null and every bool
        /// false. Clone uses this constructor with an object initializer that sets every property.
        /// </summary>
        public MotionProfileMovement()
        {
        }

        /// <summary>
        /// Builds a complete starting movement for the given index. Name is an empty
        /// EditableString, every numeric value is NaN, and every pinnable flag passes false as its
        /// first argument. Key is not assigned and stays Guid.Empty, so two movements built this
        /// way with the same index and no later edits differ in none of the plain members.
        /// </summary>
        public MotionProfileMovement(int index)
        {
            Index = index;
            Name = new EditableString(string.Empty, true);
            SumOfPins = 3;
            // All numeric values start as NaN; between members only the two boolean arguments
            // differ, for example (true, true) here and (false, false) for Jerk.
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

            // Among the pinnable flags, only BrakeInPause passes false as its second argument;
            // Trapezoid, Triangle, Stepwise and IsBackWard pass true.
            BrakeInPause = new PinableBool(false, false);
            Deceleration = new PinableDouble(double.NaN, false, false);
            AccelerationTime = new PinableDouble(double.NaN, false, false);
            DecelerationTime = new PinableDouble(double.NaN, false, false);
            AdditionalMass = new PinableDouble(double.NaN, true, false);
            AdditionalForce = new PinableDouble(double.NaN, true, false);
            AdditionalInertia = new PinableDouble(double.NaN, true, false);
            AdditionalTorque = new PinableDouble(double.NaN, true, false);
            AdditionalAngle = new PinableDouble(double.NaN, true, false);
            Trapezoid = new PinableBool(false, true);
            Triangle = new PinableBool(false, true);
            Stepwise = new PinableBool(false, true);
            IsValid = true;
            IsBackWard = new PinableBool(false, true);
            RoundingType = RoundingType.None;
            RecalculationNeedsInCaseOfJerk = false;
            IsProfileSelectorValid = true;
            IsMotionDirectionValid = true;
        }

        /// <summary>
        /// Reads every property back under the names GetObjectData writes.
        /// SerializationInfo.GetValue throws SerializationException for a missing name, so data
        /// lacking any one of these entries can't be read by this constructor.
        /// </summary>
        public MotionProfileMovement(SerializationInfo info, StreamingContext context)
        {
            Key = (Guid)info.GetValue("Key", typeof(Guid));
            Index = (int)info.GetValue("Index", typeof(int));
            Name = (EditableString)info.GetValue("Name", typeof(EditableString));
            SumOfPins = (int)info.GetValue("SumOfPins", typeof(int));

            MaxVelocity = (PinableDouble)info.GetValue("MaxVelocity", typeof(PinableDouble));
            Acceleration = (PinableDouble)info.GetValue("Acceleration", typeof(PinableDouble));
            Jerk = (PinableDouble)info.GetValue("Jerk", typeof(PinableDouble));
            RoundingTime = (PinableDouble)info.GetValue("RoundingTime", typeof(PinableDouble));

            Distance = (PinableDouble)info.GetValue("Distance", typeof(PinableDouble));
            Position = (PinableDouble)info.GetValue("Position", typeof(PinableDouble));

            ConstantTime = (PinableDouble)info.GetValue("ConstantTime", typeof(PinableDouble));
            Duration = (PinableDouble)info.GetValue("Duration", typeof(PinableDouble));
            PauseTime = (PinableDouble)info.GetValue("PauseTime", typeof(PinableDouble));
            CumulatedTime = (PinableDouble)info.GetValue("CumulatedTime", typeof(PinableDouble));

            BrakeInPause = (PinableBool)info.GetValue("BrakeInPause", typeof(PinableBool));
            Deceleration = (PinableDouble)info.GetValue("Deceleration", typeof(PinableDouble));
            AccelerationTime = (PinableDouble)info.GetValue("AccelerationTime", typeof(PinableDouble));
            DecelerationTime = (PinableDouble)info.GetValue("DecelerationTime", typeof(PinableDouble));
            AdditionalMass = (PinableDouble)info.GetValue("AdditionalMass", typeof(PinableDouble));
            AdditionalForce = (PinableDouble)info.GetValue("AdditionalForce", typeof(PinableDouble));
            AdditionalInertia = (PinableDouble)info.GetValue("AdditionalInertia", typeof(PinableDouble));
            AdditionalTorque = (PinableDouble)info.GetValue("AdditionalTorque", typeof(PinableDouble));
            AdditionalAngle = (PinableDouble)info.GetValue("AdditionalAngle", typeof(PinableDouble));
            IsValid = (bool)info.GetValue("IsValid", typeof(bool));
            Trapezoid = (PinableBool)info.GetValue("Trapezoid", typeof(PinableBool));
            Triangle = (PinableBool)info.GetValue("Triangle", typeof(PinableBool));
            Stepwise = (PinableBool)info.GetValue("Stepwise", typeof(PinableBool));
            IsBackWard = (PinableBool)info.GetValue("IsBackWard", typeof(PinableBool));
            RoundingType = (RoundingType)info.GetValue("RoundingType", typeof(RoundingType));
            RecalculationNeedsInCaseOfJerk = (bool)info.GetValue("RecalculationNeedsInCaseOfJerk", typeof(bool));
            IsProfileSelectorValid = (bool)info.GetValue("IsProfileSelectorValid", typeof(bool));
            IsMotionDirectionValid = (bool)info.GetValue("IsMotionDirectionValid", typeof(bool));
        }

        /// <summary>
        /// Null, or any object that is not a MotionProfileMovement, becomes null through as and so
        /// compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as MotionProfileMovement);
        }

        /// <summary>
        /// Compares every property and stops at the first difference.
        /// EqualityComparer&lt;T&gt;.Default treats two null members as equal and one null member
        /// as unequal. Otherwise it defers to each member type's own equality, so the result for
        /// pinnable values depends on how PinableDouble and PinableBool define Equals.
        /// </summary>
        public bool Equals(MotionProfileMovement other)
        {
            return other != null &&
                   Key.Equals(other.Key) &&
                   Index == other.Index &&
                   EqualityComparer<EditableString>.Default.Equals(Name, other.Name) &&
                   SumOfPins == other.SumOfPins &&
                   EqualityComparer<PinableDouble>.Default.Equals(MaxVelocity, other.MaxVelocity) &&
                   EqualityComparer<PinableDouble>.Default.Equals(Acceleration, other.Acceleration) &&
                   EqualityComparer<PinableDouble>.Default.Equals(Jerk, other.Jerk) &&
                   EqualityComparer<PinableDouble>.Default.Equals(RoundingTime, other.RoundingTime) &&
                   EqualityComparer<PinableDouble>.Default.Equals(Distance, other.Distance) &&
                   EqualityComparer<PinableDouble>.Default.Equals(Position, other.Position) &&
                   EqualityComparer<PinableDouble>.Default.Equals(ConstantTime, other.ConstantTime) &&
                   EqualityComparer<PinableDouble>.Default.Equals(Duration, other.Duration) &&
                   EqualityComparer<PinableDouble>.Default.Equals(PauseTime, other.PauseTime) &&
                   EqualityComparer<PinableDouble>.Default.Equals(CumulatedTime, other.CumulatedTime) &&
                   EqualityComparer<PinableBool>.Default.Equals(BrakeInPause, other.BrakeInPause) &&
                   EqualityComparer<PinableDouble>.Default.Equals(Deceleration, other.Deceleration) &&
                   EqualityComparer<PinableDouble>.Default.Equals(AccelerationTime, other.AccelerationTime) &&
                   EqualityComparer<PinableDouble>.Default.Equals(DecelerationTime, other.DecelerationTime) &&
                   EqualityComparer<PinableDouble>.Default.Equals(AdditionalMass, other.AdditionalMass) &&
                   EqualityComparer<PinableDouble>.Default.Equals(AdditionalForce, other.AdditionalForce) &&
                   EqualityComparer<PinableDouble>.Default.Equals(AdditionalInertia, other.AdditionalInertia) &&
                   EqualityComparer<PinableDouble>.Default.Equals(AdditionalTorque, other.AdditionalTorque) &&
                   EqualityComparer<PinableDouble>.Default.Equals(AdditionalAngle, other.AdditionalAngle) &&
                   IsValid == other.IsValid &&
                   EqualityComparer<PinableBool>.Default.Equals(Trapezoid, other.Trapezoid) &&
                   EqualityComparer<PinableBool>.Default.Equals(Triangle, other.Triangle) &&
                   EqualityComparer<PinableBool>.Default.Equals(Stepwise, other.Stepwise) &&
                   EqualityComparer<PinableBool>.Default.Equals(IsBackWard, other.IsBackWard) &&
                   EqualityComparer<RoundingType>.Default.Equals(RoundingType, other.RoundingType) &&
                   RecalculationNeedsInCaseOfJerk == other.RecalculationNeedsInCaseOfJerk &&
                   IsProfileSelectorValid == other.IsProfileSelectorValid &&
                   IsMotionDirectionValid == other.IsMotionDirectionValid;
        }

        /// <summary>
        /// Adds the same properties that Equals compares, so equal movements hash alike as long as
        /// each member type's hash agrees with its Equals. HashCode.Add hashes a null member as 0
        /// rather than throwing. Every property is settable, so don't change a movement while it is
        /// a key in a hash-based collection.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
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
            hash.Add(IsValid);
            hash.Add(Trapezoid);
            hash.Add(Triangle);
            hash.Add(Stepwise);
            hash.Add(IsBackWard);
            hash.Add(RoundingType);
            hash.Add(RecalculationNeedsInCaseOfJerk);
            hash.Add(IsProfileSelectorValid);
            hash.Add(IsMotionDirectionValid);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Writes each property under a name that the serialization constructor reads back. A null
        /// info throws ArgumentNullException before anything is written. A name written here but
        /// not read there, or the reverse, stops a saved movement from round-tripping.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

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
            info.AddValue("IsValid", IsValid, typeof(bool));
            info.AddValue("Trapezoid", Trapezoid, typeof(PinableBool));
            info.AddValue("Triangle", Triangle, typeof(PinableBool));
            info.AddValue("Stepwise", Stepwise, typeof(PinableBool));
            info.AddValue("IsBackWard", IsBackWard, typeof(PinableBool));
            info.AddValue("RoundingType", RoundingType, typeof(RoundingType));
            info.AddValue("RecalculationNeedsInCaseOfJerk", RecalculationNeedsInCaseOfJerk, typeof(bool));
            info.AddValue("IsProfileSelectorValid", IsProfileSelectorValid, typeof(bool));
            info.AddValue("IsMotionDirectionValid", IsMotionDirectionValid, typeof(bool));
        }
    }
}
