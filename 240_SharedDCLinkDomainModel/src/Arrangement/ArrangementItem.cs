/*
 * Describes one item placed in an arrangement as a record whose properties are set only at
 * initialization, including an optional ConnectedId naming another item. The interface Clone
 * deep-copies its nested objects, and Equals and GetHashCode are written out over the same
 * properties so they stay consistent.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.DomainModel.Arrangement;

public sealed record ArrangementItem : ICloneable<ArrangementItem>
{
    /// <summary>
    /// Gives every non-nullable reference property an empty string or a fresh nested object, so an
    /// object initializer that omits them leaves no null; ConnectedId, TerminalAdapterPosition and
    /// CreationTime stay null.
    /// </summary>
    public ArrangementItem()
    {
        Id = string.Empty;
        Name = string.Empty;
        TypeInfo = new ArrangementItemTypeInfo();
        Dimensions = new ProductDimensions();
        ElectricalData = new ArrangementItemElectricalData();
        FrameSize = string.Empty;
        BrakingModuleOrderNumber = string.Empty;
    }

    public string Id { get; init; }
    public string? ConnectedId { get; init; }
    public string Name { get; init; }
    public ArrangementItemTypeInfo TypeInfo { get; init; }
    public ProductDimensions Dimensions { get; init; }
    public ArrangementItemElectricalData ElectricalData { get; init; }
    public bool IsSelectable { get; init; }
    public bool IsMoveable { get; init; }
    public CombiSlotType CombiSlotType { get; init; }
    public ConnectableSide ConnectableSide { get; init; }
    public string FrameSize { get; init; }
    public TerminalAdapterPosition? TerminalAdapterPosition { get; init; }
    public string BrakingModuleOrderNumber { get; init; }
    public DateTime? CreationTime { get; init; }

    /// <summary>
    /// Reachable only through ICloneable&lt;ArrangementItem&gt;; the with expression copies every
    /// property, then the three nested objects are replaced by their own clones so the copy shares
    /// none of them.
    /// </summary>
    ArrangementItem ICloneable<ArrangementItem>.Clone() => this with
    {
        TypeInfo = TypeInfo.Clone(),
        Dimensions = Dimensions.Clone(),
        ElectricalData = ElectricalData.Clone()
    };

    /// <summary>
    /// Replaces the record's generated equality and compares all fourteen properties, the nested
    /// objects through the default comparer, which also handles null.
    /// </summary>
    public bool Equals(ArrangementItem? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null
            && Id == other.Id
            && ConnectedId == other.ConnectedId
            && Name == other.Name
            && System.Collections.Generic.EqualityComparer<ArrangementItemTypeInfo>.Default.Equals(TypeInfo, other.TypeInfo)
            && System.Collections.Generic.EqualityComparer<ProductDimensions>.Default.Equals(Dimensions, other.Dimensions)
            && System.Collections.Generic.EqualityComparer<ArrangementItemElectricalData>.Default.Equals(ElectricalData, other.ElectricalData)
            && IsSelectable == other.IsSelectable
            && IsMoveable == other.IsMoveable
            && CombiSlotType == other.CombiSlotType
            && ConnectableSide == other.ConnectableSide
            && FrameSize == other.FrameSize
            && TerminalAdapterPosition == other.TerminalAdapterPosition
            && BrakingModuleOrderNumber == other.BrakingModuleOrderNumber
            && CreationTime == other.CreationTime;
    }

    /// <summary>
    /// Adds the fields in the order Equals checks them, so equal items hash alike; a new property
    /// belongs in both methods.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(Id);
        hash.Add(ConnectedId);
        hash.Add(Name);
        hash.Add(TypeInfo);
        hash.Add(Dimensions);
        hash.Add(ElectricalData);
        hash.Add(IsSelectable);
        hash.Add(IsMoveable);
        hash.Add(CombiSlotType);
        hash.Add(ConnectableSide);
        hash.Add(FrameSize);
        hash.Add(TerminalAdapterPosition);
        hash.Add(BrakingModuleOrderNumber);
        hash.Add(CreationTime);
        return hash.ToHashCode();
    }
}
