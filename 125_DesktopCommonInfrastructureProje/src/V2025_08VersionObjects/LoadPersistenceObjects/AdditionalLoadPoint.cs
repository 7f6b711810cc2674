/*
 * Holds one extra load point: five NullablePinnableDouble quantities, an index and a validity
 * flag, with ISerializable support. The parameterless constructor creates each quantity with a
 * null value and a range, and then SetMinMax writes the same bounds onto the quantities. The
 * serialization constructor and GetObjectData exchange the seven values under matching string
 * keys.
 */
using System;
using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class AdditionalLoadPoint : ISerializable
{
    public NullablePinnableDouble LoadSpeed { get; set; }

    public NullablePinnableDouble BaseLoadTorque { get; set; }

    public NullablePinnableDouble OverloadTorque { get; set; }

    public NullablePinnableDouble BaseLoadPower { get; set; }

    public NullablePinnableDouble OverloadPower { get; set; }

    public Boolean IsValid { get; set; }

    public Int32 Index { get; set; }

    /// <summary>
    /// Rebuilds an instance from the entries GetObjectData wrote. Each key here must match a key
    /// there exactly, and a missing key makes GetValue throw. SetMinMax isn't called on this path.
    /// </summary>
    public AdditionalLoadPoint(SerializationInfo info, StreamingContext context)
    {
        BaseLoadTorque = (NullablePinnableDouble)info.GetValue("BaseLoadTorque", typeof(NullablePinnableDouble))!;

        OverloadTorque = (NullablePinnableDouble)info.GetValue("OverloadTorque", typeof(NullablePinnableDouble))!;

        BaseLoadPower = (NullablePinnableDouble)info.GetValue("BaseLoadPower", typeof(NullablePinnableDouble))!;

        OverloadPower = (NullablePinnableDouble)info.GetValue("OverloadPower", typeof(NullablePinnableDouble))!;

        LoadSpeed = (NullablePinnableDouble)info.GetValue("LoadSpeed", typeof(NullablePinnableDouble))!;

        Index = (Int32)info.GetValue("Index", typeof(Int32))!;

        IsValid = (Boolean)info.GetValue("IsValid", typeof(Boolean))!;
    }

    /// <summary>
    /// Starts every quantity with a null value and a range, for example 0.012 to 60000 for
    /// LoadSpeed. Index starts at 0 and IsValid at true.
    /// </summary>
    public AdditionalLoadPoint()
    {
        BaseLoadTorque = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(0, 999999.9));
        BaseLoadPower = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(0, 9999));
        OverloadPower = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(1E-07, 9999));
        OverloadTorque = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(1E-07, 999999.9));
        LoadSpeed = new NullablePinnableDouble(null, true, false, true, false, 3, new CalculationValidationProperty(0.012, 60000));
        Index = 0;
        IsValid = true;
   
        // Repeats the bounds passed to each constructor above, this time through MinValue and
        // MaxValue, so a changed limit has to be changed in both places to stay consistent; for
        // example, 1E-07 above and 0.0000001 in SetMinMax are the same number.
        SetMinMax();
    }

    private void SetMinMax()
    {
        BaseLoadTorque.MinValue = 0;
        BaseLoadTorque.MaxValue = 999999.9;
        BaseLoadPower.MinValue = 0;
        BaseLoadPower.MaxValue = 9999;
        OverloadPower.MinValue = 0.0000001;
        OverloadPower.MaxValue = 9999;
        OverloadTorque.MinValue = 0.0000001;
        OverloadTorque.MaxValue = 999999.9;
        LoadSpeed.MinValue = 0.012;
        LoadSpeed.MaxValue = 60000;
    }

    /// <summary>
    /// Writes seven entries, each with the runtime type of its value, so a subtype of
    /// NullablePinnableDouble is recorded as that subtype. The reading constructor fetches entries
    /// by key, so their order here doesn't matter.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("info");
        }

        info.AddValue("LoadSpeed", LoadSpeed, LoadSpeed.GetType());
        info.AddValue("BaseLoadTorque", BaseLoadTorque, BaseLoadTorque.GetType());
        info.AddValue("BaseLoadPower", BaseLoadPower, BaseLoadPower.GetType());
        info.AddValue("OverloadPower", OverloadPower, OverloadPower.GetType());
        info.AddValue("OverloadTorque", OverloadTorque, OverloadTorque.GetType());
        info.AddValue("IsValid", IsValid, IsValid.GetType());
        info.AddValue("Index", Index, Index.GetType());
    }
}
