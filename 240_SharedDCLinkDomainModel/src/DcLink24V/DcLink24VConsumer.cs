/*
 * Describes one DC-link consumer as an immutable record that can nest further consumers in Items,
 * forming a tree whose total Consumption is summed recursively. Equality and hashing are written
 * by hand so that the nested Items compare element by element in order and the two consumption
 * values go through the shared double-comparison helper instead of ==. Cloning goes through the
 * record copy constructor and only replaces TypeInfo with a copy. HasTerminalAdapter and
 * IsInConsumerGroup answer two status questions from the stored fields.
 */
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.DomainModel.DcLink24V;

[DebuggerDisplay("Consumer group Id: {" + nameof(ConsumerGroupId) + "}", Name = "{" + nameof(Name) + "}")]
public sealed record DcLink24VConsumer : ICloneable<DcLink24VConsumer>
{
    public string ConsumerGroupId { get; init; } = string.Empty;
    public string Id { get; init; } = string.Empty;
    public required string Name { get; init; } = string.Empty;
    public string OrderNumber { get; init; } = string.Empty;
    public ControlUnitGeneration ControlUnitGeneration { get; init; } = ControlUnitGeneration.None;
    public ConnectedAxis ConnectedAxis { get; init; }
    public ArrangementItemTypeInfo TypeInfo { get; init; } = new();

    /// <summary>
    /// Indicates whether the consumer is a module or an axis.
    /// </summary>
    public CombiSlotType CombiSlotType { get; init; }

    public double? OwnConsumption { get; init; } = 0d;

    public bool IsVsm { get; init; }

    public ImmutableArray<DcLink24VConsumer> Items { get; init; } = ImmutableArray<DcLink24VConsumer>.Empty;

    /// <summary>
    /// Recursive total: the own value plus each child's total. Sum skips null child totals, but a
    /// null OwnConsumption makes the whole result null. Example: own 0.5 with two leaf children of
    /// 0.2 and 0.3 gives 1.0.
    /// </summary>
    public double? Consumption => OwnConsumption +
                                  Items.Sum(x => x.Consumption);

    public TerminalAdapterPosition? TerminalAdapterPosition { get; init; }

    public ArrangementItem? ArrangementItem { get; init; }

    /// <summary>
    /// Used by the with expression: copies every property, so TypeInfo, Items and ArrangementItem
    /// start out as the same instances as in the original.
    /// </summary>
    [SetsRequiredMembers]
    private DcLink24VConsumer(DcLink24VConsumer original)
    {
        ConsumerGroupId = original.ConsumerGroupId;
        Id = original.Id;
        Name = original.Name;
        OrderNumber = original.OrderNumber;
        ControlUnitGeneration = original.ControlUnitGeneration;
        ConnectedAxis = original.ConnectedAxis;
        TypeInfo = original.TypeInfo;
        CombiSlotType = original.CombiSlotType;
        OwnConsumption = original.OwnConsumption;
        IsVsm = original.IsVsm;
        Items = original.Items;
        TerminalAdapterPosition = original.TerminalAdapterPosition;
        ArrangementItem = original.ArrangementItem;
    }

    public DcLink24VConsumer()
    {
    }

    DcLink24VConsumer ICloneable<DcLink24VConsumer>.Clone()
    {
        // Only TypeInfo is copied again; Items and ArrangementItem remain shared with this
        // instance.
        return this with { TypeInfo = TypeInfo.Clone() };
    }

    public bool Equals(DcLink24VConsumer? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // Items must match in the same order. Consumption is compared in addition to
        // OwnConsumption, which brings the children's totals into the check.
        return ConsumerGroupId == other.ConsumerGroupId &&
               Id == other.Id &&
               Name == other.Name &&
               OrderNumber == other.OrderNumber &&
               ControlUnitGeneration == other.ControlUnitGeneration &&
               ConnectedAxis == other.ConnectedAxis &&
               TypeInfo.Equals(other.TypeInfo) &&
               Items.SequenceEqual(other.Items) &&
               CombiSlotType == other.CombiSlotType &&
               IsVsm == other.IsVsm &&
               TerminalAdapterPosition == other.TerminalAdapterPosition &&
               Siemens.Sizer.Significance.Compare.Double.IsEqual(OwnConsumption, other.OwnConsumption) &&
               Siemens.Sizer.Significance.Compare.Double.IsEqual(Consumption, other.Consumption) &&
               Equals(ArrangementItem, other.ArrangementItem);
    }

    public override int GetHashCode()
    {
        var code = new HashCode();

        code.Add(ConsumerGroupId);
        code.Add(Id);
        code.Add(Name);
        code.Add(OrderNumber);
        code.Add(ControlUnitGeneration);
        code.Add(ConnectedAxis);
        code.Add(TypeInfo);
        code.Add(OwnConsumption);
        code.Add(IsVsm);
        code.Add(Consumption);
        code.Add(CombiSlotType);
        code.Add(TerminalAdapterPosition);
        code.Add(Items.GetEnumerableHashCode());
        code.Add(ArrangementItem);

        return code.ToHashCode();
    }

    [MemberNotNullWhen(true, nameof(TerminalAdapterPosition))]
    public bool HasTerminalAdapter()
    {
        // True only for a set position other than UNKNOWN; the attribute lets callers use the
        // position without a null check after a true result.
        return TerminalAdapterPosition.HasValue && TerminalAdapterPosition != DcLink24V.TerminalAdapterPosition.UNKNOWN;
    }

    public bool IsInConsumerGroup()
    {
        return string.IsNullOrEmpty(ConsumerGroupId) is false;
    }
}
