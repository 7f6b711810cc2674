/*
 * Result of a cable options lookup in which every cable property is nullable: article type,
 * connector at each end, 24 V cores, trailability and length. A partly filled result can therefore
 * be returned and checked through IsValid.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel.Enums;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableOptions;

public class GetDriveCliqCableOptionsResult :
    ICloneable<GetDriveCliqCableOptionsResult>,
    IEquatable<GetDriveCliqCableOptionsResult>
{
    public DriveCliqArticleType? ArticleType { get; }

    public DriveCliqConnector? MotorEnd { get; }

    public DriveCliqConnector? ModuleEnd { get; }

    public bool? Has24VCores { get; }

    public bool? IsTrailable { get; }

    public double? Length { get; }

    /// <summary>
    /// True only when all six properties are set. A single missing value, such as a null Length,
    /// makes the whole result invalid.
    /// </summary>
    public bool IsValid =>
        ArticleType.HasValue &&
        MotorEnd.HasValue &&
        ModuleEnd.HasValue &&
        Has24VCores.HasValue &&
        IsTrailable.HasValue &&
        Length.HasValue;

    /// <summary>
    /// Leaves every property null, which gives a result whose IsValid is false.
    /// </summary>
    public GetDriveCliqCableOptionsResult()
    {
    }

    public GetDriveCliqCableOptionsResult(
        DriveCliqArticleType? articleType,
        DriveCliqConnector? motorEnd,
        DriveCliqConnector? moduleEnd,
        bool? has24VCores,
        bool? isTrailable,
        double? length)
    {
        ArticleType = articleType;
        MotorEnd = motorEnd;
        ModuleEnd = moduleEnd;
        Has24VCores = has24VCores;
        IsTrailable = isTrailable;
        Length = length;
    }

    public override bool Equals(object? obj)
        => Equals(obj as GetDriveCliqCableOptionsResult);

    /// <summary>
    /// The enum and bool fields use exact nullable equality, where null equals only null. Length is
    /// compared through the aliased Double helper instead of ==.
    /// </summary>
    public bool Equals(GetDriveCliqCableOptionsResult? other)
        => other is not null
           && ArticleType == other.ArticleType
           && MotorEnd == other.MotorEnd
           && ModuleEnd == other.ModuleEnd
           && Has24VCores == other.Has24VCores
           && IsTrailable == other.IsTrailable
           && Double.IsNullableEqual(Length, other.Length);

    public override int GetHashCode()
        => HashCode.Combine(
            ArticleType,
            MotorEnd,
            ModuleEnd,
            Has24VCores,
            IsTrailable,
            Length);

    /// <summary>
    /// All six properties are nullable value types, so passing them to the constructor makes a
    /// complete copy.
    /// </summary>
    public GetDriveCliqCableOptionsResult Clone()
        => new(ArticleType, MotorEnd, ModuleEnd, Has24VCores, IsTrailable, Length);
}
