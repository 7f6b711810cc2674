/*
 * Stores a synchronous-motor flag and three optional maximum speed values, with value equality,
 * cloning and a hand-written serialization pair. GetObjectData writes the flag always and each
 * speed only when it has a value, and the SerializationInfo constructor reads back only the
 * entries present, so a speed left out on writing returns as null.
 */
using System.Runtime.Serialization;

using Compare = Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel;

namespace Shared.Converter.DomainModel.Common;


[Serializable]
public class MaxMotorSpeedData : EqualityComparerBase<MaxMotorSpeedData>, ICloneable<MaxMotorSpeedData>
{
    public bool IsSynchMotor { get; }
    public double? MaxMotorSpeed { get; }
    public double? MaxMotorSpeedLimit { get; }
    public double? MaxMotorSpeedLimitWithoutVpm { get; }

    public MaxMotorSpeedData(bool isSynchMotor, double? maxMotorSpeed, double? maxMotorSpeedLimit,
        double? maxMotorSpeedLimitWithoutVpm)
    {
        IsSynchMotor = isSynchMotor;
        MaxMotorSpeed = maxMotorSpeed;
        MaxMotorSpeedLimit = maxMotorSpeedLimit;
        MaxMotorSpeedLimitWithoutVpm = maxMotorSpeedLimitWithoutVpm;
    }

    /// <summary>
    /// Walks the stored entries and assigns by name, so entry order does not matter and unknown
    /// names are ignored; any property whose entry is missing keeps its default of false or null.
    /// </summary>
    public MaxMotorSpeedData(SerializationInfo info, StreamingContext context)
    {
        foreach (SerializationEntry entry in info)
        {
            switch (entry.Name)
            {
                case "IsSynchMotor":
                    // The null-coalescing fallback turns a null stored value into false.
                    IsSynchMotor = (bool)(info.GetValue("IsSynchMotor", typeof(bool)) ?? false);
                    break;
                case "MaxMotorSpeed":
                    MaxMotorSpeed =
                        (double?)info.GetValue("MaxMotorSpeed", typeof(double?));
                    break;
                case "MaxMotorSpeedLimit":
                    MaxMotorSpeedLimit =
                        (double?)info.GetValue("MaxMotorSpeedLimit", typeof(double?));
                    break;
                case "MaxMotorSpeedLimitWithoutVpm":
                    MaxMotorSpeedLimitWithoutVpm =
                        (double?)info.GetValue("MaxMotorSpeedLimitWithoutVpm", typeof(double?));
                    break;
            }
        }
    }

    /// <summary>
    /// A null info throws ArgumentNullException before anything is written.
    /// </summary>
    public void GetObjectData(SerializationInfo? info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info));

        info.AddValue(nameof(IsSynchMotor), IsSynchMotor, IsSynchMotor.GetType());
        if (MaxMotorSpeed.HasValue)
            info.AddValue("MaxMotorSpeed", MaxMotorSpeed, MaxMotorSpeed.GetType()!);
        if (MaxMotorSpeedLimit.HasValue)
            info.AddValue("MaxMotorSpeedLimit", MaxMotorSpeedLimit, MaxMotorSpeedLimit.GetType()!);
        if (MaxMotorSpeedLimitWithoutVpm.HasValue)
            info.AddValue("MaxMotorSpeedLimitWithoutVpm", MaxMotorSpeedLimitWithoutVpm,
                MaxMotorSpeedLimitWithoutVpm.GetType()!);
    }

    public override bool Equals(object? obj)
    {
        // The type pattern also rejects null; the flag is compared exactly and each speed through
        // Compare.Double.IsEqual.
        if (obj is not MaxMotorSpeedData motorSpecs) return false;

        if (IsSynchMotor != motorSpecs.IsSynchMotor) return false;
        if (!Compare.Double.IsEqual(MaxMotorSpeed, motorSpecs.MaxMotorSpeed)) return false;
        if (!Compare.Double.IsEqual(MaxMotorSpeedLimit, motorSpecs.MaxMotorSpeedLimit)) return false;
        if (!Compare.Double.IsEqual(MaxMotorSpeedLimitWithoutVpm, motorSpecs.MaxMotorSpeedLimitWithoutVpm)) return false;

        return true;
    }

    /// <summary>
    /// HashCode.Combine over the same four values that Equals compares.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(IsSynchMotor, MaxMotorSpeed, MaxMotorSpeedLimit, MaxMotorSpeedLimitWithoutVpm);

    public MaxMotorSpeedData Clone() => new(IsSynchMotor, MaxMotorSpeed, MaxMotorSpeedLimit,
        MaxMotorSpeedLimitWithoutVpm);
}
