/*
 * Holds three optional parallel-motor limits, one per control type, as a mutable value that is
 * copied with Clone and compared field by field. A null limit equals only another null, so {Uf=4}
 * and {Uf=null} are unequal.
 */
using Shared.Common.DomainModel;

namespace Shared.Axis.DomainModel.GroupDrive;

/// <summary>
/// The parallel-motor limits the group drive validation used; null while no limits were found.
/// </summary>
public sealed class GroupDriveLimitsValidationValues : ICloneable<GroupDriveLimitsValidationValues>, IEquatable<GroupDriveLimitsValidationValues>
{
    public int? MaxNumberParallelMotorsUf { get; set; }

    public int? MaxNumberParallelMotorsVector { get; set; }

    public int? MaxNumberParallelMotorsServo { get; set; }

    /// <summary>
    /// MemberwiseClone is enough because all three members are nullable ints, so the copy shares no
    /// mutable state with the original.
    /// </summary>
    public GroupDriveLimitsValidationValues Clone() => (GroupDriveLimitsValidationValues)MemberwiseClone();

    public override bool Equals(object? obj) => Equals(obj as GroupDriveLimitsValidationValues);

    public bool Equals(GroupDriveLimitsValidationValues? other)
    {
        return other is not null &&
               MaxNumberParallelMotorsUf == other.MaxNumberParallelMotorsUf &&
               MaxNumberParallelMotorsVector == other.MaxNumberParallelMotorsVector &&
               MaxNumberParallelMotorsServo == other.MaxNumberParallelMotorsServo;
    }

    public override int GetHashCode() => HashCode.Combine(MaxNumberParallelMotorsUf, MaxNumberParallelMotorsVector, MaxNumberParallelMotorsServo);
}
