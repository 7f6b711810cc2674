/*
 * Immutable result of a DC-link current check for one device or group: the measured consumption,
 * its validation outcome and an optional device name that marks a group. Equality uses the shared
 * double-comparison helper for the current and ordinary equality for the other members.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.DCLink.DomainModel.DcLink24V;

public sealed record DcLinkSuitability : ICloneable<DcLinkSuitability>
{
    public const int MaxDcLinkCurrent = 20;

    public string Id { get; init; } = string.Empty;

    public string Name { get; init; } = string.Empty;

    public double CurrentConsumption { get; init; }

    public ValidationResult ValidationResult { get; init; } = ValidationResult.Unknown;

    public string? CsmDeviceName { get; init; }

    /// <summary>
    /// True for any non-null, non-empty device name.
    /// </summary>
    public bool IsCsmGroup => string.IsNullOrEmpty(CsmDeviceName) is false;

    DcLinkSuitability ICloneable<DcLinkSuitability>.Clone()
    {
        // All members are strings, a double or an enum, so the shallow copy made by with is
        // enough.
        return this with { };
    }

    #region Record Type Implementation

    public bool Equals(DcLinkSuitability? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        return Id == other.Id &&
               Name == other.Name &&
               CsmDeviceName == other.CsmDeviceName &&
               Siemens.Sizer.Significance.Compare.Double.IsEqual(CurrentConsumption, other.CurrentConsumption) &&
               ValidationResult == other.ValidationResult;
    }

    public override int GetHashCode()
    {
        var code = new HashCode();

        code.Add(Id);
        code.Add(Name);
        code.Add(CsmDeviceName);
        code.Add(CurrentConsumption);
        code.Add(ValidationResult);

        return code.ToHashCode();
    }

    #endregion
}
