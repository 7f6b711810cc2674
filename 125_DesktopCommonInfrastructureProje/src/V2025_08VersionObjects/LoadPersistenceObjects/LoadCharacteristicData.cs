/*
 * Describes a load characteristic: minimum, corner and maximum speed, base torque and power,
 * overload torque and power at the corner and maximum speeds, a list of extra load points, and
 * flags for input type, characteristic type, validity and simple selection. Objects can be built
 * three ways. Json.NET uses the attributed constructor, which copies every argument. The
 * parameterless constructor builds defaults with fixed ranges and then calls SetMinMax. The
 * ISerializable constructor reads each property by name, matching the fourteen keys GetObjectData
 * writes, so a key changed in one of these must be changed in the other.
 */
using System;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class LoadCharacteristicData : ISerializable
{
    public NullablePinnableDouble MinLoadSpeed { get; set; }

    public NullablePinnableDouble CornerLoadSpeed { get; set; }

    public NullablePinnableDouble MaxLoadSpeed { get; set; }

    public NullablePinnableDouble BaseLoadTorque { get; set; }

    public NullablePinnableDouble OverloadTorqueAtCornerLoadSpeed { get; set; }

    public NullablePinnableDouble OverloadTorqueAtMaxLoadSpeed { get; set; }

    public NullablePinnableDouble OverloadPowerAtCornerLoadSpeed { get; set; }

    public NullablePinnableDouble OverloadPowerAtMaxLoadSpeed { get; set; }

    public AdditionalLoadPointList AdditionalLoadPoints { get; set; }

    public InputType LoadCharacteristicInputType { get; set; }

    public NullablePinnableDouble BaseLoadPower { get; set; }

    public bool IsValid { get; set; }

    public CharacteristicType CharacteristicType { get; set; }

    public bool IsSimpleSelection { get; set; }

    /// <summary>
    /// Json.NET binds each parameter to the JSON property with the same name, ignoring case. The
    /// arguments are stored as given, with no null check and no SetMinMax call.
    /// </summary>
    [Newtonsoft.Json.JsonConstructor]
    public LoadCharacteristicData(NullablePinnableDouble minLoadSpeed, NullablePinnableDouble cornerLoadSpeed, NullablePinnableDouble maxLoadSpeed, NullablePinnableDouble baseLoadTorque, NullablePinnableDouble overloadTorqueAtCornerLoadSpeed, NullablePinnableDouble overloadTorqueAtMaxLoadSpeed, NullablePinnableDouble overloadPowerAtCornerLoadSpeed, NullablePinnableDouble overloadPowerAtMaxLoadSpeed, AdditionalLoadPointList additionalLoadPoints, InputType loadCharacteristicInputType, NullablePinnableDouble baseLoadPower, bool isValid, CharacteristicType characteristicType, bool isSimpleSelection)
    {
        MinLoadSpeed = minLoadSpeed;
        CornerLoadSpeed = cornerLoadSpeed;
        MaxLoadSpeed = maxLoadSpeed;
        BaseLoadTorque = baseLoadTorque;
        OverloadTorqueAtCornerLoadSpeed = overloadTorqueAtCornerLoadSpeed;
        OverloadTorqueAtMaxLoadSpeed = overloadTorqueAtMaxLoadSpeed;
        OverloadPowerAtCornerLoadSpeed = overloadPowerAtCornerLoadSpeed;
        OverloadPowerAtMaxLoadSpeed = overloadPowerAtMaxLoadSpeed;
        AdditionalLoadPoints = additionalLoadPoints;
        LoadCharacteristicInputType = loadCharacteristicInputType;
        BaseLoadPower = baseLoadPower;
        IsValid = isValid;
        CharacteristicType = characteristicType;
        IsSimpleSelection = isSimpleSelection;
    }

    public LoadCharacteristicData()
    {
        // Each value starts as null. The three speeds are created with isPinVisible false, while
        // the torque and power values use true.
        MinLoadSpeed = new NullablePinnableDouble(null, isEditable: true, isPinVisible: false, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 60000.0));
        // MaxLoadSpeed is the only speed whose validation range starts at 0.012, the value of
        // LOADSPEED_MIN. The other two speeds start at 0.0.
        MaxLoadSpeed = new NullablePinnableDouble(null, isEditable: true, isPinVisible: false, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.012, 60000.0));
        // The validation range passed here starts at 0.0, while SetMinMax later sets
        // CornerLoadSpeed.MinValue to 0.012. These are two separate settings.
        CornerLoadSpeed = new NullablePinnableDouble(null, isEditable: true, isPinVisible: false, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 60000.0));
        BaseLoadTorque = new NullablePinnableDouble(null, isEditable: true, isPinVisible: true, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 999999.9));
        BaseLoadPower = new NullablePinnableDouble(null, isEditable: true, isPinVisible: true, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 9999.0));
        // The two overload torque values are the only ones created with isEditable false. The
        // overload power values below stay editable.
        OverloadTorqueAtMaxLoadSpeed = new NullablePinnableDouble(null, isEditable: false, isPinVisible: true, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 999999.9));
        OverloadTorqueAtCornerLoadSpeed = new NullablePinnableDouble(null, isEditable: false, isPinVisible: true, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 999999.9));
        OverloadPowerAtMaxLoadSpeed = new NullablePinnableDouble(null, isEditable: true, isPinVisible: true, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 9999.0));
        OverloadPowerAtCornerLoadSpeed = new NullablePinnableDouble(null, isEditable: true, isPinVisible: true, isValid: true, isEdited: false, 3, new CalculationValidationProperty(0.0, 9999.0));
        IsValid = true;
        AdditionalLoadPoints = new AdditionalLoadPointList();
        // New data defaults to power input and a constant-torque characteristic.
        LoadCharacteristicInputType = InputType.Power;
        CharacteristicType = CharacteristicType.ConstantTorque;
        // This call must come after all nine NullablePinnableDouble properties are assigned,
        // because SetMinMax writes into each of them.
        SetMinMax();
        IsSimpleSelection = false;
    }

    /// <summary>
    /// Sets MinValue and MaxValue on each of the nine values. Only the parameterless constructor
    /// calls it, so objects built by Json.NET or by ISerializable do not get these limits
    /// reassigned.
    /// </summary>
    private void SetMinMax()
    {
        // MinLoadSpeed is the only speed allowed down to 0. Corner and maximum speed start at
        // 0.012, and all three top out at 60000 (LOADSPEED_MAX).
        MinLoadSpeed.MinValue = 0.0;
        MinLoadSpeed.MaxValue = 60000.0;

        CornerLoadSpeed.MinValue = 0.012;
        CornerLoadSpeed.MaxValue = 60000.0;

        MaxLoadSpeed.MinValue = 0.012;
        MaxLoadSpeed.MaxValue = 60000.0;

        // Base torque and power allow 0 up to 999999.9 (LOADTORQUE_MAX) and 9999 (LOADPOWER_MAX).
        BaseLoadTorque.MinValue = 0.0;
        BaseLoadTorque.MaxValue = 999999.9;

        BaseLoadPower.MinValue = 0.0;
        BaseLoadPower.MaxValue = 9999.0;

        // The four overload values use 1E-07 (OVERLOAD_MIN) as their lower bound instead of 0, so
        // zero falls outside their range. Their upper bounds match the base torque and power
        // limits.
        OverloadTorqueAtCornerLoadSpeed.MinValue = 1E-07;
        OverloadTorqueAtCornerLoadSpeed.MaxValue = 999999.9;

        OverloadTorqueAtMaxLoadSpeed.MinValue = 1E-07;
        OverloadTorqueAtMaxLoadSpeed.MaxValue = 999999.9;

        OverloadPowerAtCornerLoadSpeed.MinValue = 1E-07;
        OverloadPowerAtCornerLoadSpeed.MaxValue = 9999.0;

        OverloadPowerAtMaxLoadSpeed.MinValue = 1E-07;
        OverloadPowerAtMaxLoadSpeed.MaxValue = 9999.0;
    }

    /// <summary>
    /// Reads each of the fourteen keys with GetValue, which throws SerializationException if any
    /// key is missing. Unlike the parameterless path, it creates no defaults and does not call
    /// SetMinMax.
    /// </summary>
    public LoadCharacteristicData(SerializationInfo info, StreamingContext context)
    {
        MinLoadSpeed = (NullablePinnableDouble)info.GetValue("MinLoadSpeed", typeof(NullablePinnableDouble));
        MaxLoadSpeed = (NullablePinnableDouble)info.GetValue("MaxLoadSpeed", typeof(NullablePinnableDouble));
        CornerLoadSpeed = (NullablePinnableDouble)info.GetValue("CornerLoadSpeed", typeof(NullablePinnableDouble));
        BaseLoadTorque = (NullablePinnableDouble)info.GetValue("BaseLoadTorque", typeof(NullablePinnableDouble));
        BaseLoadPower = (NullablePinnableDouble)info.GetValue("BaseLoadPower", typeof(NullablePinnableDouble));
        OverloadTorqueAtMaxLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadTorqueAtMaxLoadSpeed", typeof(NullablePinnableDouble));
        OverloadTorqueAtCornerLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadTorqueAtCornerLoadSpeed", typeof(NullablePinnableDouble));
        OverloadPowerAtMaxLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadPowerAtMaxLoadSpeed", typeof(NullablePinnableDouble));
        OverloadPowerAtCornerLoadSpeed = (NullablePinnableDouble)info.GetValue("OverloadPowerAtCornerLoadSpeed", typeof(NullablePinnableDouble));
        IsValid = (bool)info.GetValue("IsValid", typeof(bool));
        AdditionalLoadPoints = (AdditionalLoadPointList)info.GetValue("AdditionalLoadPoints", typeof(AdditionalLoadPointList));
        LoadCharacteristicInputType = (InputType)info.GetValue("LoadCharacteristicInputType", typeof(InputType));
        CharacteristicType = (CharacteristicType)info.GetValue("CharacteristicType", typeof(CharacteristicType));
        IsSimpleSelection = (bool)info.GetValue("IsSimpleSelection", typeof(bool));
    }

    /// <summary>
    /// The write order differs from the read order in the constructor above, which is harmless
    /// because entries are looked up by name.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("MinLoadSpeed", MinLoadSpeed, typeof(NullablePinnableDouble));
        info.AddValue("CornerLoadSpeed", CornerLoadSpeed, typeof(NullablePinnableDouble));
        info.AddValue("MaxLoadSpeed", MaxLoadSpeed, typeof(NullablePinnableDouble));
        info.AddValue("BaseLoadTorque", BaseLoadTorque, typeof(NullablePinnableDouble));
        info.AddValue("BaseLoadPower", BaseLoadPower, typeof(NullablePinnableDouble));
        info.AddValue("OverloadTorqueAtCornerLoadSpeed", OverloadTorqueAtCornerLoadSpeed, typeof(NullablePinnableDouble));
        info.AddValue("OverloadTorqueAtMaxLoadSpeed", OverloadTorqueAtMaxLoadSpeed, typeof(NullablePinnableDouble));
        info.AddValue("OverloadPowerAtCornerLoadSpeed", OverloadPowerAtCornerLoadSpeed, typeof(NullablePinnableDouble));
        info.AddValue("OverloadPowerAtMaxLoadSpeed", OverloadPowerAtMaxLoadSpeed, typeof(NullablePinnableDouble));
        info.AddValue("AdditionalLoadPoints", AdditionalLoadPoints, typeof(AdditionalLoadPointList));
        info.AddValue("LoadCharacteristicInputType", LoadCharacteristicInputType, typeof(InputType));
        info.AddValue("CharacteristicType", CharacteristicType, typeof(CharacteristicType));
        info.AddValue("IsValid", IsValid, typeof(bool));
        info.AddValue("IsSimpleSelection", IsSimpleSelection, typeof(bool));
    }
}
