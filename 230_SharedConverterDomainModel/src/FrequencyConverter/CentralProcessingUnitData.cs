/*
 * Describes one central processing unit's capacity limits as a sealed object with init-only
 * properties, so values are fixed once its object initializer finishes. Any property left out of
 * an initializer keeps its default: null for strings and zero for numbers and enums. Equality and
 * hashing use all 14 properties. The typed Equals also serves IEquatable, which generic
 * collections use.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.FrequencyConverter;

public sealed class CentralProcessingUnitData : ICloneable<CentralProcessingUnitData>, IEquatable<CentralProcessingUnitData>
{
    public string OrderNumber { get; init; }

    public int SeriesId { get; init; }

    public string SeriesName { get; init; }

    public CpuType CpuType { get; init; }

    public int MaxNxModules { get; init; }

    public int MaxNx10 { get; init; }

    public int MaxNx15 { get; init; }

    public int MaxCU3x0 { get; init; }

    public int MaxCU { get; init; }

    public ControlUnitGeneration CUIntegratedGen { get; init; }
    public int MaxCombiProducts { get; init; }

    public string CncSoftware { get; init; }

    public int HighPerformanceAxisPerCPU { get; init; }

    /// <summary>
    /// The only nullable number. In Equals two nulls match and a null never equals a value; Clone
    /// passes a null through unchanged.
    /// </summary>
    public int? CombiExpansionPulseFrequencyLimit { get; init; }


    /// <summary>
    /// Copies each of the 14 properties through an object initializer. A new property must be added
    /// here, in Equals and in GetHashCode, or clones and comparisons will ignore it.
    /// </summary>
    public CentralProcessingUnitData Clone()
    {
        return new CentralProcessingUnitData()
        {
            OrderNumber = OrderNumber,
            SeriesId = SeriesId,
            SeriesName = SeriesName,
            CpuType = this.CpuType,
            MaxNxModules = this.MaxNxModules,
            MaxNx10 = this.MaxNx10,
            MaxNx15 = this.MaxNx15,
            MaxCU3x0 = this.MaxCU3x0,
            MaxCU = this.MaxCU,
            CUIntegratedGen = this.CUIntegratedGen,
            MaxCombiProducts = this.MaxCombiProducts,
            CncSoftware = this.CncSoftware,
            HighPerformanceAxisPerCPU = this.HighPerformanceAxisPerCPU,
            CombiExpansionPulseFrequencyLimit = this.CombiExpansionPulseFrequencyLimit
        };
    }

    /// <summary>
    /// After the reference check, "as" yields null for null or any other type, and the typed Equals
    /// returns false for null.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        return Equals(obj as CentralProcessingUnitData);
    }

    public bool Equals(CentralProcessingUnitData? other)
    {
        // The class is sealed and declares no == operator, so != here is a plain reference check
        // against null.
        if (other != null)
        {
            return string.Equals(this.OrderNumber, other.OrderNumber) &&
                   this.SeriesId == other.SeriesId &&
                   string.Equals(this.SeriesName, other.SeriesName) &&
                   this.CpuType == other.CpuType &&
                   this.MaxNxModules == other.MaxNxModules &&
                   this.MaxNx10 == other.MaxNx10 &&
                   this.MaxNx15 == other.MaxNx15 &&
                   this.MaxCU3x0 == other.MaxCU3x0 &&
                   this.MaxCU == other.MaxCU &&
                   this.CUIntegratedGen == other.CUIntegratedGen &&
                   this.MaxCombiProducts == other.MaxCombiProducts &&
                   string.Equals(this.CncSoftware, other.CncSoftware) &&
                   this.HighPerformanceAxisPerCPU == other.HighPerformanceAxisPerCPU &&
                   this.CombiExpansionPulseFrequencyLimit == other.CombiExpansionPulseFrequencyLimit;
        }

        return false;
    }

    public override int GetHashCode()
    {
        var hashCode = new HashCode();
 
        hashCode.Add(this.OrderNumber);
        hashCode.Add(this.SeriesId);
        hashCode.Add(this.SeriesName);
        hashCode.Add(this.CpuType);
        hashCode.Add(this.MaxNxModules);
        hashCode.Add(this.MaxNx10);
        hashCode.Add(this.MaxNx15);
        hashCode.Add(this.MaxCU3x0);
        hashCode.Add(this.MaxCU);
        hashCode.Add(this.CUIntegratedGen);
        hashCode.Add(this.MaxCombiProducts);
        hashCode.Add(this.CncSoftware);
        hashCode.Add(this.HighPerformanceAxisPerCPU);
        hashCode.Add(this.CombiExpansionPulseFrequencyLimit);
        
        return hashCode.ToHashCode();
    }
}
