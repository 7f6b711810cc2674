/*
 * Holds the values of one motion-profile movement, mostly as pinnable numbers and flags, and
 * supports default creation, deep copying, value equality and custom binary serialization. The
 * index constructor fills every wrapper with NaN or false defaults, while the parameterless
 * constructor leaves every reference member null. GetObjectData writes each member under a string
 * key, and the SerializationInfo constructor reads the same keys back, so the two lists must stay
 * in step. Clone, Equals and GetHashCode each cover the full set of properties, so a property
 * added to the class must be added to all of these members and to both constructors.
 */
using System;
using System.Runtime.Serialization;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

// ReSharper disable NonReadonlyMemberInGetHashCode
namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_08VersionObjects;

/// <summary>
/// Because the class implements ISerializable, the formatter writes instances through GetObjectData
/// and reads them through the constructor that takes SerializationInfo and StreamingContext, not
/// through field reflection.
/// </summary>
[Serializable]
public class MotionProfileMovement : ICloneable<MotionProfileMovement>, ISerializable, IEquatable<MotionProfileMovement>
{
    /// <summary>
    /// The parameter serves us a unique key to identify one particular movement
    /// </summary>
    public Guid Key { get; set; }

    /// <summary>
    /// Index of the movement
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// Name of the load profile
    /// </summary>
    public EditableString Name { get; set; }

    /// <summary>
    /// SumOfPins is required to define the isPinned status
    /// </summary>
    public int SumOfPins { get; set; }

    /// <summary>
    /// Max velocity in the profile
    /// </summary>
    public PinableDouble MaxVelocity { get; set; }

    /// <summary>
    /// Acceleration in the profile
    /// </summary>
    public PinableDouble Acceleration { get; set; }

    /// <summary>
    /// Jerk in the profile
    /// </summary>
    public PinableDouble Jerk { get; set; }

    /// <summary>
    /// Rounding time in the profile
    /// </summary>
    public PinableDouble RoundingTime { get; set; }

    /// <summary>
    /// Distance of the profile
    /// </summary>
    public PinableDouble Distance { get; set; }

    /// <summary>
    /// Position along the profile
    /// </summary>
    public PinableDouble Position { get; set; }

    /// <summary>
    /// Constant time in the profile
    /// </summary>
    public PinableDouble ConstantTime { get; set; }

    /// <summary>
    /// Duration of the profile
    /// </summary>
    public PinableDouble Duration { get; set; }

    /// <summary>
    /// Pause time in the profile
    /// </summary>
    public PinableDouble PauseTime { get; set; }

    /// <summary>
    /// Cumulated time by the end of the profile
    /// </summary>
    public PinableDouble CumulatedTime { get; set; }

    /// <summary>
    /// Click-box for Brake in pause time
    /// </summary>
    public PinableBool BrakeInPause { get; set; }

    /// <summary>
    /// Deceleration
    /// </summary>
    public PinableDouble Deceleration { get; set; }

    /// <summary>
    /// AccelerationTime
    /// </summary>
    public PinableDouble AccelerationTime { get; set; }

    /// <summary>
    /// DecelerationTime
    /// </summary>
    public PinableDouble DecelerationTime { get; set; }

    /// <summary>
    /// AdditionalMass
    /// </summary>
    public PinableDouble AdditionalMass { get; set; }

    /// <summary>
    /// AdditionalForce
    /// </summary>
    public PinableDouble AdditionalForce { get; set; }

    /// <summary>
    /// AdditionalInertia
    /// </summary>
    public PinableDouble AdditionalInertia { get; set; }

    /// <summary>
    /// AdditionalTorque
    /// </summary>
    public PinableDouble AdditionalTorque { get; set; }

    /// <summary>
    /// Additional angle
    /// </summary>
    public PinableDouble AdditionalAngle { get; set; }

    /// <summary>
    /// Movement is valid or not
    /// <remarks>
    /// in corner cases the calculation of the movement fails
    /// </remarks>
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// Selects the trapezoid method for calculation
    /// </summary>
    public PinableBool Trapezoid { get; set; }

    /// <summary>
    /// Selects the Triangle method for calculation
    /// </summary>
    public PinableBool Triangle { get; set; }

    /// <summary>
    /// IsBackWard
    /// </summary>
    public PinableBool IsBackWard { get; set; }

    /// <summary>
    /// Rounding Type
    /// </summary>
    public RoundingType RoundingType { get; set; }

    /// <summary>
    /// Highlights inconsistencies caused by changing the jerk and triggers a new calculation.
    /// </summary>
    public bool RecalculationNeedsInCaseOfJerk { get; set; }

    /// <summary>
    /// Builds a new instance, copying the Guid, int, bool and enum members directly and calling
    /// Clone on each wrapper member. Only Trapezoid and Triangle use a null-conditional call, so a
    /// null there yields null in the copy, but any other null wrapper, such as on an instance made
    /// by the parameterless constructor, throws NullReferenceException at its Clone call.
    /// </summary>
    public MotionProfileMovement Clone()
    {
        return new MotionProfileMovement
        {
            Key = this.Key,
            Index = this.Index,
            Name = Name.Clone(),
            SumOfPins = this.SumOfPins,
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
            IsValid = this.IsValid,
            Trapezoid = Trapezoid?.Clone(),
            Triangle = Triangle?.Clone(),
            IsBackWard = IsBackWard.Clone(),
            RecalculationNeedsInCaseOfJerk = this.RecalculationNeedsInCaseOfJerk
        };
    }

    /// <summary>
    /// Constructor of MotionProfileMovement
    /// </summary>
    public MotionProfileMovement()
    {
    }

    /// <summary>
    /// Creates a movement ready for editing: the index is stored, and every numeric wrapper starts
    /// at double.NaN with per-field flag pairs. Key is not assigned, so it stays Guid.Empty until a
    /// caller sets it.
    /// </summary>
    public MotionProfileMovement(int index)
    {
        Index = index;
        // The name starts as an empty string with its flag set to true.
        Name = new EditableString(string.Empty, true);
        // SumOfPins starts at 3 for every new movement, whatever the flags passed to the wrappers
        // below.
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
        // Of the boolean wrappers, only BrakeInPause starts with both arguments false; Trapezoid,
        // Triangle and IsBackWard below pass true as the second argument.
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
        // A new movement counts as valid until some other code sets IsValid to false.
        IsValid = true;
        IsBackWard = new PinableBool(false, true);
        RoundingType = RoundingType.None;
        RecalculationNeedsInCaseOfJerk = false;
    }

    /// <summary>
    /// Rebuilds an instance from a serialized stream by reading each member by name and casting it
    /// to its declared type. SerializationInfo.GetValue throws SerializationException when a name
    /// is absent, so a stream written without any one of these keys, such as
    /// RecalculationNeedsInCaseOfJerk, fails to deserialize as a whole.
    /// </summary>
    public MotionProfileMovement(SerializationInfo info, StreamingContext context)
    {
        // The key comes from nameof, while GetObjectData writes string literals; renaming a
        // property changes this key but not the literal, and the round trip then fails.
        Key = (Guid)info.GetValue(nameof(Key), typeof(Guid));
        Index = (int)info.GetValue(nameof(Index), typeof(int));
        Name = (EditableString)info.GetValue(nameof(Name), typeof(EditableString));
        SumOfPins = (int)info.GetValue(nameof(SumOfPins), typeof(int));

        MaxVelocity = (PinableDouble)info.GetValue(nameof(MaxVelocity), typeof(PinableDouble));

        Acceleration = (PinableDouble)info.GetValue(nameof(Acceleration), typeof(PinableDouble));

        Jerk = (PinableDouble)info.GetValue(nameof(Jerk), typeof(PinableDouble));

        RoundingTime = (PinableDouble)info.GetValue(nameof(RoundingTime), typeof(PinableDouble));

        Distance = (PinableDouble)info.GetValue(nameof(Distance), typeof(PinableDouble));

        Position = (PinableDouble)info.GetValue(nameof(Position), typeof(PinableDouble));

        ConstantTime = (PinableDouble)info.GetValue(nameof(ConstantTime), typeof(PinableDouble));

        Duration = (PinableDouble)info.GetValue(nameof(Duration), typeof(PinableDouble));

        PauseTime = (PinableDouble)info.GetValue(nameof(PauseTime), typeof(PinableDouble));

        CumulatedTime = (PinableDouble)info.GetValue(nameof(CumulatedTime), typeof(PinableDouble));

        BrakeInPause = (PinableBool)info.GetValue(nameof(BrakeInPause), typeof(PinableBool));

        Deceleration = (PinableDouble)info.GetValue(nameof(Deceleration), typeof(PinableDouble));

        AccelerationTime = (PinableDouble)info.GetValue(nameof(AccelerationTime), typeof(PinableDouble));

        DecelerationTime = (PinableDouble)info.GetValue(nameof(DecelerationTime), typeof(PinableDouble));

        AdditionalMass = (PinableDouble)info.GetValue(nameof(AdditionalMass), typeof(PinableDouble));

        AdditionalForce = (PinableDouble)info.GetValue(nameof(AdditionalForce), typeof(PinableDouble));

        AdditionalInertia = (PinableDouble)info.GetValue(nameof(AdditionalInertia), typeof(PinableDouble));

        AdditionalTorque = (PinableDouble)info.GetValue(nameof(AdditionalTorque), typeof(PinableDouble));

        AdditionalAngle = (PinableDouble)info.GetValue(nameof(AdditionalAngle), typeof(PinableDouble));

        Trapezoid = (PinableBool)info.GetValue(nameof(Trapezoid), typeof(PinableBool));

        Triangle = (PinableBool)info.GetValue(nameof(Triangle), typeof(PinableBool));

        IsValid = (bool)info.GetValue(nameof(IsValid), typeof(bool));

        IsBackWard = (PinableBool)info.GetValue(nameof(IsBackWard), typeof(PinableBool));

        // The boxed enum value is unboxed back to RoundingType; it was written with
        // typeof(RoundingType), so the types match.
        RoundingType = (RoundingType)info.GetValue(nameof(RoundingType), typeof(RoundingType));

        // This is the last key read; it must match the last literal written in GetObjectData.
        RecalculationNeedsInCaseOfJerk = (bool)info.GetValue(nameof(RecalculationNeedsInCaseOfJerk), typeof(bool));
    }

    /// <summary>
    /// The as-cast yields null for a null argument or any other type, and the typed overload then
    /// returns false.
    /// </summary>
    public override bool Equals(object obj)
    {
        return Equals(obj as MotionProfileMovement);
    }

    /// <summary>
    /// Compares every member in the same set that GetHashCode combines. The static object.Equals
    /// treats two nulls as equal and one null as unequal; otherwise it defers to the first
    /// argument's Equals, so wrapper equality depends on how PinableDouble, PinableBool and
    /// EditableString define it. Key and RoundingType are boxed for this call and compared by
    /// value.
    /// </summary>
    public bool Equals(MotionProfileMovement other)
    {
        return other is not null
               && Equals(Key, other.Key)
               && Index == other.Index
               && Equals(Name, other.Name)
               && SumOfPins == other.SumOfPins
               && Equals(MaxVelocity, other.MaxVelocity)
               && Equals(Acceleration, other.Acceleration)
               && Equals(Jerk, other.Jerk)
               && Equals(RoundingTime, other.RoundingTime)
               && Equals(Distance, other.Distance)
               && Equals(Position, other.Position)
               && Equals(ConstantTime, other.ConstantTime)
               && Equals(Duration, other.Duration)
               && Equals(PauseTime, other.PauseTime)
               && Equals(CumulatedTime, other.CumulatedTime)
               && Equals(BrakeInPause, other.BrakeInPause)
               && Equals(Deceleration, other.Deceleration)
               && Equals(AccelerationTime, other.AccelerationTime)
               && Equals(DecelerationTime, other.DecelerationTime)
               && Equals(AdditionalMass, other.AdditionalMass)
               && Equals(AdditionalForce, other.AdditionalForce)
               && Equals(AdditionalInertia, other.AdditionalInertia)
               && Equals(AdditionalTorque, other.AdditionalTorque)
               && Equals(AdditionalAngle, other.AdditionalAngle)
               && IsValid == other.IsValid
               && Equals(Trapezoid, other.Trapezoid)
               && Equals(Triangle, other.Triangle)
               && Equals(IsBackWard, other.IsBackWard)
               && Equals(RoundingType, other.RoundingType)
               && RecalculationNeedsInCaseOfJerk == other.RecalculationNeedsInCaseOfJerk;
    }

    /// <summary>
    /// Combines the same members that Equals compares, so equal instances produce equal hashes. All
    /// properties are settable, so changing any of them after an instance is placed in a hash set
    /// or used as a dictionary key changes its hash and the entry can no longer be found; the
    /// directive at the top of the file suppresses the warning for this.
    /// </summary>
    public override int GetHashCode()
    {
        // HashCode is seeded per process, so these values differ between runs and must not be
        // persisted. A null member adds 0 rather than throwing.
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
        hash.Add(IsBackWard);
        hash.Add(RoundingType);
        hash.Add(RecalculationNeedsInCaseOfJerk);
        return hash.ToHashCode();
    }

    /// <summary>
    /// Writes every member under a fixed key with an explicit type, producing the data that the
    /// serialization constructor reads back.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // A null info would otherwise fail at the first AddValue call; the explicit check reports
        // the parameter name instead.
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        // The literal "Key" must equal nameof(Key) in the serialization constructor; the same
        // holds for every literal below.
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

        // Unlike the other members, IsValid uses the bool overload of AddValue with no explicit
        // type; the constructor still reads it back as bool.
        info.AddValue("IsValid", IsValid);

        // Trapezoid and Triangle may be null, as Clone allows; AddValue stores a null, and the
        // constructor reads it back as null.
        info.AddValue("Trapezoid", Trapezoid, typeof(PinableBool));

        info.AddValue("Triangle", Triangle, typeof(PinableBool));

        info.AddValue("IsBackWard", IsBackWard, typeof(PinableBool));

        // The enum is stored with its own type, so the constructor can unbox it directly to
        // RoundingType.
        info.AddValue("RoundingType", RoundingType, typeof(RoundingType));

        // The last key written; it pairs with the last GetValue call in the serialization
        // constructor.
        info.AddValue("RecalculationNeedsInCaseOfJerk", this.RecalculationNeedsInCaseOfJerk, typeof(bool));
    }
}
