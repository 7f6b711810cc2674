/*
 * Carries DC link settings as six read-only values: support and frame-size restriction flags,
 * common AC link usage, an optional count, an external braking resistor flag and a logical group
 * number. An instance is set once, either through the full constructor or left at defaults by the
 * parameterless one. Clone, Equals and GetHashCode all use the same six properties, so a clone
 * always equals its source and two instances with equal values hash alike.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.DCLink.DomainModel;

public sealed class DcLinkData : ICloneable<DcLinkData>, IEquatable<DcLinkData>
{
    public bool DcLinkSupport { get; }
    public bool LowVoltageFrameSizeRestriction { get; }
    public bool CommonAcLinkUsage { get; }
    /// <summary>
    /// Null means no count is given; Equals treats null as equal only to another null.
    /// </summary>
    public int? NumberOfAssignedFCs { get; }
    public bool ExternalBrakingResistor { get; }

    public int DcLinkLogicalGroup { get; }

    /// <summary>
    /// Leaves every property at its default: all flags false, NumberOfAssignedFCs null and
    /// DcLinkLogicalGroup 0, and because the properties are get-only these values stay for the life
    /// of the object.
    /// </summary>
    public DcLinkData()
    {
    }

    public DcLinkData(bool dcLinkSupport, bool lowVoltageFrameSizeRestriction, bool commonAcLinkUsage, int? numberOfAssignedFCs, bool externalBrakingResistor, int dcLinkLogicalGroup)
    {
        this.DcLinkSupport = dcLinkSupport;
        this.LowVoltageFrameSizeRestriction = lowVoltageFrameSizeRestriction;
        this.CommonAcLinkUsage = commonAcLinkUsage;
        this.NumberOfAssignedFCs = numberOfAssignedFCs;
        this.ExternalBrakingResistor = externalBrakingResistor;
        this.DcLinkLogicalGroup = dcLinkLogicalGroup;
    }

    public DcLinkData Clone()
    {
        return new DcLinkData(
            this.DcLinkSupport,
            this.LowVoltageFrameSizeRestriction,
            this.CommonAcLinkUsage,
            this.NumberOfAssignedFCs,
            this.ExternalBrakingResistor,
            this.DcLinkLogicalGroup);
    }

    public override bool Equals(object? obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj)) return true;
        return Equals(obj as DcLinkData);
    }

    public bool Equals(DcLinkData? other)
    {
        return other != null &&
               this.DcLinkSupport == other.DcLinkSupport &&
               this.LowVoltageFrameSizeRestriction == other.LowVoltageFrameSizeRestriction &&
               this.CommonAcLinkUsage == other.CommonAcLinkUsage &&
               this.NumberOfAssignedFCs == other.NumberOfAssignedFCs &&
               this.ExternalBrakingResistor == other.ExternalBrakingResistor &&
               this.DcLinkLogicalGroup == other.DcLinkLogicalGroup;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(this.DcLinkSupport, this.LowVoltageFrameSizeRestriction, this.CommonAcLinkUsage,
            this.NumberOfAssignedFCs, this.ExternalBrakingResistor, this.DcLinkLogicalGroup);
    }
}
