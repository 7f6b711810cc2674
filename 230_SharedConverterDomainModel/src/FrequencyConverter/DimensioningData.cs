/*
 * Carries a converter's adjusted ratings, line-voltage, altitude and temperature limits, mains
 * phase count, motor speed data and three adjustment flags, and supports custom serialization
 * through ISerializable. GetObjectData writes each property under a key taken from its name, and
 * the serialization constructor reads entries back by matching those same keys, so the two lists
 * must stay in step. Equals compares the floating-point members with Compare.Double.IsEqual
 * instead of ==, and GetHashCode combines the same members. Clone produces a copy that shares
 * nothing mutable with the source, because MaxMotorSpeedData is cloned as well.
 */
using Compare = Siemens.Sizer.Significance.Compare;
using System;
using System.Runtime.Serialization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.FrequencyConverter;

[Serializable]
public class DimensioningData : EqualityComparerBase<DimensioningData>, ISerializable, ICloneable<DimensioningData>
{
    public double AdjustedRatedPower { get; private set; }

    public double AdjustedRatedCurrent { get; private set; }

    public double AdjustedMaxCurrent { get; private set; }

    public double? MaxRegenerativeCurrent { get; private set; }

    public SZDouble MinLineVoltage { get; private set; }

    public SZDouble MaxLineVoltage { get; private set; }

    public int MainsPhases { get; private set; }

    public SZDouble MaxAltitude { get; private set; }

    public SZDouble MaxTemperature { get; private set; }

    public bool IsMaxCurrentAdjusted { get; private set; }

    public bool IsMaxRegenerativeCurrentAdjusted { get; private set; }

    public bool IsOutputFrequencyAdjusted { get; private set; }

    public MaxMotorSpeedData MaxMotorSpeedData { get; private set; }

    /// <summary>
    /// Every argument is stored as given; in particular maxMotorSpeedData is kept by reference, so
    /// the caller and this instance share it until Clone is used.
    /// </summary>
    public DimensioningData(double adjustedRatedPower, double adjustedRatedCurrent, double adjustedMaxCurrent,
        double? adjustedMaxRegenerativeCurrent, SZDouble minLineVoltage, SZDouble maxLineVoltage, int mainsPhases,
        SZDouble maxAltitude, SZDouble maxTemperature, MaxMotorSpeedData maxMotorSpeedData, 
        bool isMaxCurrentAdjusted, bool isMaxRegenerativeCurrentAdjusted, bool isOutputFrequencyAdjusted)
    {
        AdjustedRatedPower = adjustedRatedPower;
        AdjustedRatedCurrent = adjustedRatedCurrent;
        AdjustedMaxCurrent = adjustedMaxCurrent;
        MaxRegenerativeCurrent = adjustedMaxRegenerativeCurrent;
        MinLineVoltage = minLineVoltage;
        MaxLineVoltage = maxLineVoltage;
        MainsPhases = mainsPhases;
        MaxAltitude = maxAltitude;
        MaxTemperature = maxTemperature;
        MaxMotorSpeedData = maxMotorSpeedData;
        IsMaxCurrentAdjusted = isMaxCurrentAdjusted;
        IsMaxRegenerativeCurrentAdjusted = isMaxRegenerativeCurrentAdjusted;
        IsOutputFrequencyAdjusted = isOutputFrequencyAdjusted;
    }

    #region Serialization

    /// <summary>
    /// Walks the entries that are actually present rather than asking for each name, because
    /// GetValue throws for a missing name. An entry absent from the stream therefore leaves its
    /// property at its default (0, false, null or default SZDouble), and an entry with an unknown
    /// name falls through the switch and is ignored.
    /// </summary>
    public DimensioningData(SerializationInfo info, StreamingContext context)
    {
        SerializationInfoEnumerator enumerator = info.GetEnumerator();
        while (enumerator.MoveNext())
            switch (enumerator.Current.Name)
            {
                case nameof(AdjustedRatedPower):
                    // The requested type comes from the current value's runtime type. All the
                    // properties read here, SZDouble included, are value types.
                    AdjustedRatedPower = (double)info.GetValue(nameof(AdjustedRatedPower), AdjustedRatedPower.GetType());
                    break;
                case nameof(AdjustedRatedCurrent):
                    AdjustedRatedCurrent = (double)info.GetValue(nameof(AdjustedRatedCurrent), AdjustedRatedCurrent.GetType());
                    break;
                case nameof(AdjustedMaxCurrent):
                    AdjustedMaxCurrent = (double)info.GetValue(nameof(AdjustedMaxCurrent), AdjustedMaxCurrent.GetType());
                    break;
                case nameof(MaxRegenerativeCurrent):
                    // Uses typeof(double?) instead of GetType, because calling GetType on a null
                    // nullable value throws, and this property may be null.
                    MaxRegenerativeCurrent = (double?)info.GetValue(nameof(MaxRegenerativeCurrent), typeof(double?));
                    break;
                case nameof(MinLineVoltage):
                    MinLineVoltage = (SZDouble)info.GetValue(nameof(MinLineVoltage), MinLineVoltage.GetType());
                    break;
                case nameof(MaxLineVoltage):
                    MaxLineVoltage = (SZDouble)info.GetValue(nameof(MaxLineVoltage), MaxLineVoltage.GetType());
                    break;
                case nameof(MainsPhases):
                    MainsPhases = (int)info.GetValue(nameof(MainsPhases), MainsPhases.GetType());
                    break;
                case nameof(MaxAltitude):
                    MaxAltitude = (SZDouble)info.GetValue(nameof(MaxAltitude), MaxAltitude.GetType());
                    break;
                case nameof(MaxTemperature):
                    MaxTemperature = (SZDouble)info.GetValue(nameof(MaxTemperature), MaxTemperature.GetType());
                    break;
                case nameof(MaxMotorSpeedData):
                    // Uses typeof because the property is still null at this point, and GetType
                    // cannot be called on null.
                    MaxMotorSpeedData = (MaxMotorSpeedData)info.GetValue(nameof(MaxMotorSpeedData), typeof(MaxMotorSpeedData));
                    break;
                case nameof(IsMaxCurrentAdjusted):
                    IsMaxCurrentAdjusted = (bool)info.GetValue(nameof(IsMaxCurrentAdjusted), IsMaxCurrentAdjusted.GetType());
                    break;
                case nameof(IsMaxRegenerativeCurrentAdjusted):
                    IsMaxRegenerativeCurrentAdjusted = (bool)info.GetValue(nameof(IsMaxRegenerativeCurrentAdjusted), IsMaxRegenerativeCurrentAdjusted.GetType());
                    break;
                case nameof(IsOutputFrequencyAdjusted):
                    IsOutputFrequencyAdjusted = (bool)info.GetValue(nameof(IsOutputFrequencyAdjusted), IsOutputFrequencyAdjusted.GetType());
                    break;
            }
    }

    /// <summary>
    /// Writes thirteen entries, one per property, which the serialization constructor reads back by
    /// name.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
        {
            throw new ArgumentNullException("serialization info is null");
        }

        // Keys come from nameof, so renaming a property changes its key, and data written under
        // the old name is then silently skipped by the reading constructor.
        info.AddValue(nameof(AdjustedRatedPower), AdjustedRatedPower, AdjustedRatedPower.GetType());
        info.AddValue(nameof(AdjustedRatedCurrent), AdjustedRatedCurrent, AdjustedRatedCurrent.GetType());
        info.AddValue(nameof(AdjustedMaxCurrent), AdjustedMaxCurrent, AdjustedMaxCurrent.GetType());
        // The declared type is given explicitly for the same reason as on reading: a null value
        // has no GetType to call.
        info.AddValue(nameof(MaxRegenerativeCurrent), MaxRegenerativeCurrent, typeof(double?));
        info.AddValue(nameof(MinLineVoltage), MinLineVoltage, MinLineVoltage.GetType());
        info.AddValue(nameof(MaxLineVoltage), MaxLineVoltage, MaxLineVoltage.GetType());
        info.AddValue(nameof(MainsPhases), MainsPhases, MainsPhases.GetType());
        info.AddValue(nameof(MaxAltitude), MaxAltitude, MaxAltitude.GetType());
        info.AddValue(nameof(MaxTemperature), MaxTemperature, MaxTemperature.GetType());
        // MaxMotorSpeedData may be null, so its type is also given with typeof.
        info.AddValue(nameof(MaxMotorSpeedData), MaxMotorSpeedData, typeof(MaxMotorSpeedData));
        info.AddValue(nameof(IsMaxCurrentAdjusted), IsMaxCurrentAdjusted, IsMaxCurrentAdjusted.GetType());
        info.AddValue(nameof(IsMaxRegenerativeCurrentAdjusted), IsMaxRegenerativeCurrentAdjusted, IsMaxRegenerativeCurrentAdjusted.GetType());
        info.AddValue(nameof(IsOutputFrequencyAdjusted), IsOutputFrequencyAdjusted, IsOutputFrequencyAdjusted.GetType());
    }

    #endregion

    #region Copy & Equals & GetHashCode

    public override int GetHashCode()
    {
        HashCode hash = new HashCode();
        // Hashes the same thirteen members that Equals checks; doubles enter as their raw values.
        hash.Add(AdjustedRatedPower);
        hash.Add(AdjustedRatedCurrent);
        hash.Add(AdjustedMaxCurrent);
        hash.Add(MaxRegenerativeCurrent);
        // Only the numeric Value of each SZDouble is hashed.
        hash.Add(MinLineVoltage.Value);
        hash.Add(MaxLineVoltage.Value);
        hash.Add(MainsPhases);
        hash.Add(MaxTemperature.Value);
        hash.Add(MaxAltitude.Value);
        // Delegates to MaxMotorSpeedData's own hash, while Equals compares it with ObjectsEqual,
        // so the two must agree for equal objects to hash alike.
        hash.Add(MaxMotorSpeedData);
        hash.Add(IsMaxCurrentAdjusted);
        hash.Add(IsMaxRegenerativeCurrentAdjusted);
        hash.Add(IsOutputFrequencyAdjusted);
        return hash.ToHashCode();
    }

    public override bool Equals(object obj)
    {
        // The type pattern makes a null argument return false and accepts subclass instances too,
        // unlike an exact runtime type check.
        if (!(obj is DimensioningData other))
        {
            return false;
        }

        // Checks run in declaration order and return at the first mismatch; the order only changes
        // how soon a difference is found, not the result.
        if (!Compare.Double.IsEqual(other.AdjustedRatedPower, AdjustedRatedPower))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(other.AdjustedRatedCurrent, AdjustedRatedCurrent))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(other.AdjustedMaxCurrent, AdjustedMaxCurrent))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(other.MaxRegenerativeCurrent, MaxRegenerativeCurrent))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(other.MinLineVoltage, MinLineVoltage))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(other.MaxLineVoltage, MaxLineVoltage))
        {
            return false;
        }

        // The phase count is an int and is compared exactly, without the floating-point comparer.
        if (other.MainsPhases != MainsPhases)
        {
            return false;
        }

        if (!Compare.Double.IsEqual(other.MaxAltitude, MaxAltitude))
        {
            return false;
        }

        if (!Compare.Double.IsEqual(other.MaxTemperature, MaxTemperature))
        {
            return false;
        }

        // Called on this instance's MaxMotorSpeedData with the other one as argument; the
        // remaining flags below are compared exactly.
        if (!MaxMotorSpeedData.ObjectsEqual(other.MaxMotorSpeedData))
        {
            return false;
        }

        if (IsMaxCurrentAdjusted != other.IsMaxCurrentAdjusted)
        {
            return false;
        }

        if (IsMaxRegenerativeCurrentAdjusted != other.IsMaxRegenerativeCurrentAdjusted)
        {
            return false;
        }

        if (IsOutputFrequencyAdjusted != other.IsOutputFrequencyAdjusted)
        {
            return false;
        }

        return true;
    }

    public DimensioningData Clone()
    {
        // Doubles and SZDouble values are copied by value; MaxMotorSpeedData goes through ?.Clone,
        // so a null stays null and a non-null one is not shared with the source.
        return new DimensioningData(AdjustedRatedPower, AdjustedRatedCurrent, AdjustedMaxCurrent, MaxRegenerativeCurrent,
            MinLineVoltage, MaxLineVoltage, MainsPhases, MaxAltitude, MaxTemperature, MaxMotorSpeedData?.Clone(),
            IsMaxCurrentAdjusted, IsMaxRegenerativeCurrentAdjusted, IsOutputFrequencyAdjusted);
    }

    #endregion
}
