using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;

/// <summary>
/// Report about whether the Converter is a VPM-406 combi converter or not.
/// </summary>
public sealed class CombiInfo : EqualityComparerBase<CombiInfo>, ICloneable<CombiInfo>
{
    /// <summary>
    /// Empty object which IsCombi = false.
    /// </summary>
    public static CombiInfo Empty => new(false, false, null);

    /// <summary>
    /// Creates a new instance of the <see cref="CombiInfo"/>.
    /// </summary>
    /// <param name="isCombi">Whether the Converter is a combi converter or not.</param>
    /// <param name="isInternal">Whether the Converter is connected to the MotorModule with an internal bus.</param>
    public CombiInfo(bool isCombi,
                     bool isInternal,
                     int? seriesId)
    {
        IsCombi = isCombi;
        IsInternal = isInternal;
        SeriesId = seriesId;
    }

    /// <summary>
    /// Whether the Converter is a combi converter or not.
    /// </summary>
    public bool IsCombi { get; }

    /// <summary>
    /// Whether the Converter is connected to the MotorModule with an internal bus.
    /// </summary>
    public bool IsInternal { get; }

    /// <summary>
    /// Can be used to identify which motor module type it is ADB/ADC/ADE. 
    /// </summary>
    public int? SeriesId { get; }

    /// <inheritdoc />
    public CombiInfo Clone() => new(IsCombi, IsInternal, SeriesId);

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        // A null or non-CombiInfo argument becomes null here and is never equal.
        var myType = obj as CombiInfo;

        if (myType == null)
        {
            return false;
        }

        if (ReferenceEquals(this, myType))
        {
            return true;
        }

        // All three fields take part, so two non-combi infos with different series ids are not
        // equal.
        return IsCombi == myType.IsCombi
               && IsInternal == myType.IsInternal
               && SeriesId == myType.SeriesId;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes the same three fields compared in Equals.
        return HashCode.Combine(IsCombi,
                                IsInternal,
                                SeriesId);
    }
}
