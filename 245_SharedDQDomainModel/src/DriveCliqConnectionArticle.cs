/*
 * Holds one article attached to a connection as an immutable record with init-only properties.
 * Value equality compares the optional configurator length through Compare.Double.IsEqual instead
 * of exact equality, and the hash uses only a subset of the properties.
 */
using System;
using Shared.Common.DomainModel;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons.Enums;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.DQ.DomainModel;


public sealed record DriveCliqConnectionArticle : ICloneable<DriveCliqConnectionArticle>
{
    public string? Id { get; init; }

    public string? OrderNumber { get; init; }

    public ArticleAtConnectionType Type { get; init; }

    public Speed CableSpeed { get; init; }

    public bool IsBundled { get; init; }

    public string? ProviderEndpointId { get; init; }

    public SZDouble? ConfiguratorLength { get; init; }

    /// <summary>
    /// Allows creation through object-initializer syntax; any property not set there keeps its
    /// default value.
    /// </summary>
    public DriveCliqConnectionArticle()
    {
    }

    public DriveCliqConnectionArticle(string? id, string? orderNumber, ArticleAtConnectionType type,
        bool isBundled, string? providerEndpointId, SZDouble? configuratorLength, Speed speed)
    {
        Id = id;
        OrderNumber = orderNumber;
        Type = type;
        IsBundled = isBundled;
        ProviderEndpointId = providerEndpointId;
        ConfiguratorLength = configuratorLength;
        CableSpeed = speed;
    }

    /// <summary>
    /// This method is used to clone the object to avoid reference problems.
    /// </summary>
    /// <returns>Cloned object out of the original.</returns>
    DriveCliqConnectionArticle ICloneable<DriveCliqConnectionArticle>.Clone()
    {
        // Passes every property to the positional constructor, so the clone compares equal to the
        // original under Equals.
        return new(Id, OrderNumber, Type, IsBundled, ProviderEndpointId, ConfiguratorLength,CableSpeed);
    }

     /// <inheritdoc />
    public bool Equals(DriveCliqConnectionArticle? other)
    {
        // A null argument yields false; IsBundled takes part here even though the hash leaves it
        // out.
        return other is not null && Id == other.Id && OrderNumber == other.OrderNumber && Type == other.Type &&
               IsBundled == other.IsBundled &&
               ProviderEndpointId == other.ProviderEndpointId &&
               Compare.Double.IsEqual(ConfiguratorLength, other.ConfiguratorLength) &&
               CableSpeed==other.CableSpeed;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // ConfiguratorLength is left out, so lengths that Compare.Double.IsEqual accepts as equal
        // cannot yield different hashes.
        return HashCode.Combine(Id, OrderNumber, (int)Type, ProviderEndpointId, CableSpeed);
    }
}
