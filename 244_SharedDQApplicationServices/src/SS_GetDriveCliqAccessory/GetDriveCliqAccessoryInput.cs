/*
 * Immutable request value holding an article type and an accessory type. Equality and hashing use
 * exactly this pair of enum values, so inputs with the same pair behave as equal keys.
 */
using System;
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel.Enums;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;

public class GetDriveCliqAccessoryInput(DriveCliqArticleType articleType, DriveCliqAccessoryType accessoryType)
    : ICloneable<GetDriveCliqAccessoryInput>, IEquatable<GetDriveCliqAccessoryInput>
{
    public DriveCliqArticleType ArticleType { get; } = articleType;

    public DriveCliqAccessoryType AccessoryType { get; } = accessoryType;

    public bool Equals(GetDriveCliqAccessoryInput? other)
        => other is not null && ArticleType == other.ArticleType && AccessoryType == other.AccessoryType;

    public override bool Equals(object? obj)
        => Equals(obj as GetDriveCliqAccessoryInput);

    public override int GetHashCode()
        => HashCode.Combine(ArticleType, AccessoryType);

    /// <summary>
    /// Both members are enums, so rebuilding from them yields a complete, independent copy.
    /// </summary>
    public GetDriveCliqAccessoryInput Clone()
        => new(ArticleType, AccessoryType);
}
