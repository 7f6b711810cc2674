/*
 * Holds the settings of one movement in a motion profile as a mutable set of properties, most of
 * them PinableDouble or PinableBool wrappers. It supports copying that calls Clone on each
 * wrapper, value equality, and custom serialization. A new movement comes from one of two places:
 * the index constructor, which fills in defaults, or the serialization constructor, which reads
 * back what GetObjectData wrote under the same string keys. Clone, Equals, GetHashCode,
 * GetObjectData and the serialization constructor each touch every property. A property added to
 * the class must be added to all five, or copies, comparisons and stored data will disagree.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_12VersionObjects;

/// <summary>
/// Serializable together with ISerializable makes a formatter call GetObjectData to write the
/// object and the (SerializationInfo, StreamingContext) constructor to read it, instead of copying
/// fields by reflection.
/// </summary>
[Serializable]
public class MotionProfileMovement : ICloneable<MotionProfileMovement>, ISerializable, IEquatable<MotionProfileMovement>
{
    /// <summary>
    /// Neither the parameterless nor the index constructor assigns Key, so it stays at the Guid
    /// default until a caller sets it. Clone and deserialization carry it over unchanged, and
    /// Equals compares it, so two movements with different keys are never equal.
    /// </summary>
    public Guid Key { get; set; }

    public int Index { get; set; }

    public EditableString Name { get; set; }

    /// <summary>
    /// Starts at 3 in the index constructor. Nothing in this class recomputes it from the wrappers'
    /// flags; it is only copied, compared and serialized as stored.
    /// </summary>
    public int SumOfPins { get; set; }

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

    public PauseType PauseType { get; set; }

    public PinableDouble Deceleration { get; set; }

    public PinableDouble AccelerationTime { get; set; }

    public PinableDouble DecelerationTime { get; set; }

    public PinableDouble AdditionalMass { get; set; }

    public PinableDouble AdditionalForce { get; set; }

    public PinableDouble AdditionalInertia { get; set; }

    public PinableDouble AdditionalTorque { get; set; }

    public PinableDouble AdditionalAngle { get; set; }

    public bool IsValid { get; set; }

    public PinableBool Trapezoid { get; set; }

    public PinableBool Triangle { get; set; }

    public PinableBool Stepwise { get; set; }

    public PinableBool IsBackWard { get; set; }

    public RoundingType RoundingType { get; set; }

    public bool RecalculationNeedsInCaseOfJerk { get; set; }

    public bool IsProfileSelectorValid { get; set; }

    public bool IsMotionDirectionValid { get; set; }

    /// <summary>
    /// Plain double rather than a wrapper, so Clone copies its value directly; it starts at 0.0
    /// rather than NaN.
    /// </summary>
    public double ResultingAngle { get; set; }

    /// <summary>
    /// Builds a new instance through the parameterless constructor and an initializer. Value-type
    /// and enum members are copied, and each wrapper is replaced by its own Clone, so changing a
    /// wrapper on the copy does not reach the original through this reference. Only Trapezoid,
    /// Triangle and Stepwise use ?. and stay null when null. Name, IsBackWard and every
    /// PinableDouble are dereferenced directly, so Clone requires them to be non-null; otherwise it
    /// throws NullReferenceException.
    /// </summary>
    public MotionProfileMovement Clone()
    {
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
            PauseType = PauseType,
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
    /// Leaves every reference property null and every value property at its default. Clone uses it
    /// as an empty shell and assigns all properties in its initializer. An instance left as built
    /// here cannot itself be cloned, because its wrappers are null.
    /// </summary>
    public MotionProfileMovement()
    {
    }

    /// <summary>
    /// Creates a fully populated movement at the given index. Every PinableDouble starts at NaN
    /// rather than 0, so no numeric value is set yet. The two boolean arguments differ per property
    /// and are passed through to PinableDouble as written: MaxVelocity, Acceleration and Distance
    /// get (true, true), Duration gets (false, true), PauseTime and the Additional values get
    /// (true, false), and the rest get (false, false).
    /// </summary>
    public MotionProfileMovement(int index)
    {
        Index = index;
        Name = new EditableString(string.Empty, true);
        SumOfPins = 3;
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
        // PauseType starts at Holding and RoundingType at None; both are enums, so Clone copies
        // them by value.
        PauseType = PauseType.Holding;
        Deceleration = new PinableDouble(double.NaN, false, false);
        AccelerationTime = new PinableDouble(double.NaN, false, false);
        DecelerationTime = new PinableDouble(double.NaN, false, false);
        AdditionalMass = new PinableDouble(double.NaN, true, false);
        AdditionalForce = new PinableDouble(double.NaN, true, false);
        AdditionalInertia = new PinableDouble(double.NaN, true, false);
        AdditionalTorque = new PinableDouble(double.NaN, true, false);
        AdditionalAngle = new PinableDouble(double.NaN, true, false);
        // The three shape flags all start false. Nothing here keeps them mutually exclusive, so
        // any combination can be set and will be stored, compared and cloned as is.
        Trapezoid = new PinableBool(false, true);
        Triangle = new PinableBool(false, true);
        Stepwise = new PinableBool(false, true);
        // The validity flags start true, so a fresh movement reports itself valid until other code
        // clears them.
        IsValid = true;
        IsBackWard = new PinableBool(false, true);
        RoundingType = RoundingType.None;
        RecalculationNeedsInCaseOfJerk = false;
        IsProfileSelectorValid = true;
        IsMotionDirectionValid = true;
        ResultingAngle = 0.0;
    }

    /// <summary>
    /// Reads back each property by the key GetObjectData writes. Lookups are by name, so the order
    /// of reads does not matter. A key missing from the stream makes GetValue throw
    /// SerializationException, so renaming a key on either side breaks reading data written with
    /// the old name.
    /// </summary>
    public MotionProfileMovement(SerializationInfo info, StreamingContext context)
    {
        Key = (Guid)info.GetValue("Key", typeof(Guid));
        Index = (int)info.GetValue("Index", typeof(int));
        // Reference members come back as whatever the stream held, including null. A null written
        // by GetObjectData is restored as null, and a later Clone then fails on it unless it is
        // Trapezoid, Triangle or Stepwise.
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
        PauseType = (PauseType)info.GetValue("PauseType", typeof(PauseType));
        Deceleration = (PinableDouble)info.GetValue("Deceleration", typeof(PinableDouble));
        AccelerationTime = (PinableDouble)info.GetValue("AccelerationTime", typeof(PinableDouble));
        DecelerationTime = (PinableDouble)info.GetValue("DecelerationTime", typeof(PinableDouble));
        AdditionalMass = (PinableDouble)info.GetValue("AdditionalMass", typeof(PinableDouble));
        AdditionalForce = (PinableDouble)info.GetValue("AdditionalForce", typeof(PinableDouble));
        AdditionalInertia = (PinableDouble)info.GetValue("AdditionalInertia", typeof(PinableDouble));
        AdditionalTorque = (PinableDouble)info.GetValue("AdditionalTorque", typeof(PinableDouble));
        AdditionalAngle = (PinableDouble)info.GetValue("AdditionalAngle", typeof(PinableDouble));
        Trapezoid = (PinableBool)info.GetValue("Trapezoid", typeof(PinableBool));
        Triangle = (PinableBool)info.GetValue("Triangle", typeof(PinableBool));
        Stepwise = (PinableBool)info.GetValue("Stepwise", typeof(PinableBool));
        // Each cast unboxes the object GetValue returns, so the stored entry for a bool, int,
        // double or enum member must be present and non-null.
        IsValid = (bool)info.GetValue("IsValid", typeof(bool));
        IsBackWard = (PinableBool)info.GetValue("IsBackWard", typeof(PinableBool));
        RoundingType = (RoundingType)info.GetValue("RoundingType", typeof(RoundingType));
        RecalculationNeedsInCaseOfJerk = (bool)info.GetValue("RecalculationNeedsInCaseOfJerk", typeof(bool));
        IsProfileSelectorValid = (bool)info.GetValue("IsProfileSelectorValid", typeof(bool));
        IsMotionDirectionValid = (bool)info.GetValue("IsMotionDirectionValid", typeof(bool));
        ResultingAngle = (double)info.GetValue("ResultingAngle", typeof(double));
    }

    /// <summary>
    /// An argument of another type, or null, becomes null through as, and the typed overload
    /// returns false for that.
    /// </summary>
    public override bool Equals(object obj)
    {
        return (
            Equals(obj as MotionProfileMovement));
    }

    /// <summary>
    /// Compares every property, stopping at the first difference. EqualityComparer&lt;T&gt;.Default
    /// handles null on either side, treating two nulls as equal and one null as unequal. Otherwise
    /// it calls the member type's own Equals, so wrapper equality is whatever PinableDouble,
    /// PinableBool and EditableString define.
    /// </summary>
    public bool Equals(MotionProfileMovement other)
    {
        // For ResultingAngle, EqualityComparer<double> uses double.Equals, which unlike == reports
        // NaN equal to NaN; 0.0 and -0.0 still compare equal.
        return other != null &&
               EqualityComparer<Guid>.Default.Equals(Key, other.Key) &&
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
               EqualityComparer<PauseType>.Default.Equals(PauseType, other.PauseType) &&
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
               IsMotionDirectionValid == other.IsMotionDirectionValid &&
               EqualityComparer<double>.Default.Equals(ResultingAngle, other.ResultingAngle);
    }

    /// <summary>
    /// Feeds the same properties that Equals compares into HashCode, so equal movements hash alike
    /// as long as the wrapper types keep their own Equals and GetHashCode consistent. Every
    /// property is settable, so changing one after the instance is placed in a hash-based
    /// collection changes its hash and the collection can no longer find it. HashCode is seeded per
    /// process, so the result must not be stored or compared across runs.
    /// </summary>
    public override int GetHashCode()
    {
        // HashCode.Add accepts null wrappers and mixes in 0 for them, so an instance from the
        // parameterless constructor still hashes without throwing.
        HashCode hash = new HashCode();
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
        hash.Add(PauseType);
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
        hash.Add(ResultingAngle);
        return hash.ToHashCode();
    }

    /// <summary>
    /// Writes every property under its own name with its declared type, mirroring the serialization
    /// constructor key for key. Wrappers are stored as object references and written by the
    /// formatter through their own serialization.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Rejects a null info with ArgumentNullException before any AddValue call, so nothing is
        // partially written.
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        // Reading is by name, so the order of these calls carries no meaning for the stored data.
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
        info.AddValue("PauseType", PauseType, typeof(PauseType));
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
        // AddValue throws SerializationException if a name is added twice, so each key written
        // here must stay unique and match the one the serialization constructor reads.
        info.AddValue("ResultingAngle", ResultingAngle, typeof(double));
    }
}
