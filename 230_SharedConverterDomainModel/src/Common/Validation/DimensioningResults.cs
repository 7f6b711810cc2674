/*
 * Holds the outcome of a dimensioning: optional thermal and maximum utilization and whether the
 * maximum is regenerative, with value equality, cloning and ISerializable support. GetObjectData
 * writes each utilization only when it is not null, and the SerializationInfo constructor sets
 * only the entries it finds, so null utilizations come back as null and the flag comes back as
 * written.
 */
using System.Runtime.Serialization;
using Compare = Siemens.Sizer.Significance.Compare;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel;


namespace Shared.Converter.DomainModel.Common.Validation;

[Serializable]
public class DimensioningResults : EqualityComparerBase<DimensioningResults>, ISerializable, ICloneable<DimensioningResults>
{
    public double? ThermalUtilization { get; }
    public double? MaxUtilization { get; }
    public bool IsMaxUtilizationRegenerative { get; }

    /// <summary>
    /// Leaves IsMaxUtilizationRegenerative false; the parameterless constructor calls this one with
    /// two nulls.
    /// </summary>
    public DimensioningResults(double? thermalUtilization, double? maxUtilization)
    {
        ThermalUtilization = thermalUtilization;
        MaxUtilization = maxUtilization;
    }

    public DimensioningResults(double? thermalUtilization, double? maxUtilization, bool isMaxUtilizationRegenerative)
    {
        ThermalUtilization = thermalUtilization;
        MaxUtilization = maxUtilization;
        IsMaxUtilizationRegenerative = isMaxUtilizationRegenerative;
    }

    public DimensioningResults() : this(null, null) { }

    public DimensioningResults(SerializationInfo info, StreamingContext context)
    {
        // Assigns by entry name, so order is free and unknown entries are skipped; a utilization
        // is written only when it has a value, so the cast to double reads a present number.
        foreach (SerializationEntry entry in info)
        {
            switch (entry.Name)
            {
                case "ThermalUtilization":
                    ThermalUtilization = (double)info.GetValue("ThermalUtilization", typeof(double));
                    break;
                case "MaxUtilization":
                    MaxUtilization = (double)info.GetValue("MaxUtilization", typeof(double));
                    break;
                case "IsMaxUtilizationRegenerative":
                    IsMaxUtilizationRegenerative = (bool)(info.GetValue("IsMaxUtilizationRegenerative", typeof(bool)) ?? false);
                    break;
            }
        }
    }

    /// <summary>
    /// Being virtual, a derived class can override it to add entries; a null info throws
    /// ArgumentNullException.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo? info, StreamingContext context)
    {
        if (info == null) throw new ArgumentNullException("serialization info is null");

        if (ThermalUtilization != null) info.AddValue(nameof(ThermalUtilization), ThermalUtilization, typeof(double));
        if (MaxUtilization != null) info.AddValue(nameof(MaxUtilization), MaxUtilization, typeof(double));
        info.AddValue(nameof(IsMaxUtilizationRegenerative), IsMaxUtilizationRegenerative, typeof(bool));
    }

    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not DimensioningResults result) return false;

        // Utilizations go through Compare.Double.IsEqual; the regenerative flag is compared
        // exactly.
        return Compare.Double.IsEqual(ThermalUtilization, result.ThermalUtilization) &&
               Compare.Double.IsEqual(MaxUtilization, result.MaxUtilization) &&
               IsMaxUtilizationRegenerative == result.IsMaxUtilizationRegenerative;
    }

    public override int GetHashCode() => HashCode.Combine(ThermalUtilization, MaxUtilization,
        IsMaxUtilizationRegenerative);

    /// <summary>
    /// Virtual like GetObjectData; passes all three values to the three-argument constructor.
    /// </summary>
    public virtual DimensioningResults Clone() => new(ThermalUtilization, MaxUtilization,
        IsMaxUtilizationRegenerative);
}
