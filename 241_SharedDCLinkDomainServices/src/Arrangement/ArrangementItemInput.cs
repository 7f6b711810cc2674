using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainServices.Interfaces;
using Siemens.Sizer.Significance;
using ObjectExtensions = Shared.Common.DomainModel.ObjectExtensions;

namespace Shared.DCLink.DomainServices.Arrangement;

/// <summary>
/// Value object for one arrangement item. Equality and the hash cover every property except
/// CreationTime, so two items that differ only in creation time compare equal.
/// </summary>
public sealed class ArrangementItemInput : ICloneable<ArrangementItemInput>, IEquatable<ArrangementItemInput>
{
    /// <summary>
    /// Arrangement item type information.
    /// </summary>
    public ArrangementItemTypeInfo TypeInfo { get; set; }

    /// <summary>
    /// Sizer id.<br />
    /// </summary>
    public string Id { get; set; }

    /// <summary>
    /// Name.<br />
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// The base type order number.
    /// </summary>
    public string BaseTypeOrderNumber { get; set; }

    /// <summary>
    /// The control electronics.
    /// </summary>
    public string ControlElectronics { get; set; }

    /// <summary>
    /// The custom width of the item.
    /// </summary>
    public double? CustomWidth { get; set; }

    /// <summary>
    /// The braking resistor.
    /// </summary>
    public string BrakingResistor { get; set; }

    /// <summary>
    /// The Id of the DC-Link module that the line module is connected to.
    /// This property is only defined for connected DC-Link modules.
    /// </summary>
    public string ConnectedId { get; set; }

    /// <summary>
    /// Provider to get the line module config item from.
    /// </summary>
    public ILineModuleConfigItemProvider LineModuleConfigItemProvider { get; set; }

    /// <summary>
    /// Ids of the connected DC-Link modules.
    /// </summary>
    public IEnumerable<string> AssignedIds { get; set; }

    /// <summary>
    /// Gets or sets the combi slot type of the arrangement item.
    /// </summary>
    public CombiSlotType CombiSlotType { get; set; }

    /// <summary>
    /// Gets or sets the line module article container ids of the arrangement item.
    /// </summary>
    public IEnumerable<string> LineModuleArticleContainerIds { get; set; }

    /// <summary>
    /// Position for NFE terminal adapter in case of 24 V DC. This property is ignored on all other
    /// cabinet types.
    /// </summary>
    public TerminalAdapterPosition? TerminalAdapterPosition { get; set; }

    public IReadOnlyDictionary<string, TerminalAdapterPosition> TerminalAdapterPositions { get; set; }

    public CsmDataProviderInput CsmDataProviderInput { get; set; }

    /// <summary>
    /// Timestamp of creation.
    /// </summary>
    /// <remarks>This property is required to achieve a deterministic order of items.
    /// If no timestamp is provided, the time of processing will be used.
    /// This does not represent the the order how items were added!
    /// </remarks>
    public DateTime? CreationTime { get; set; }

    /// <summary>
    /// Collections, ids and TypeInfo start non-null so that Clone, Equals and GetHashCode can
    /// enumerate them directly. The order number, control electronics, resistor, provider and
    /// CsmDataProviderInput stay null until set.
    /// </summary>
    public ArrangementItemInput()
    {
        TypeInfo = new ArrangementItemTypeInfo();
        Id = string.Empty;
        Name = string.Empty;
        AssignedIds = [];
        CombiSlotType = CombiSlotType.UNKNOWN;
        LineModuleArticleContainerIds = [];
        TerminalAdapterPositions = ReadOnlyDictionary<string, TerminalAdapterPosition>.Empty;
    }

    /// <summary>
    /// Reference-typed parts are cloned, and the id lists are copied into new arrays.
    /// TerminalAdapterPositions is assigned as is, so the clone shares the same dictionary
    /// instance.
    /// </summary>
    public ArrangementItemInput Clone()
    {
        ArrangementItemInput item = new ArrangementItemInput
        {
            TypeInfo = TypeInfo.CloneSafe(),
            Id = Id,
            Name = Name,
            BaseTypeOrderNumber = BaseTypeOrderNumber,
            ControlElectronics = ControlElectronics,
            CustomWidth = CustomWidth,
            BrakingResistor = BrakingResistor,
            ConnectedId = ConnectedId,
            LineModuleConfigItemProvider =
                LineModuleConfigItemProvider.CloneSafe(),
            AssignedIds = AssignedIds.CloneEnumerable(x => x)?.ToArray() ?? [],
            CombiSlotType = CombiSlotType,
            LineModuleArticleContainerIds =
                LineModuleArticleContainerIds.CloneEnumerable(x => x)?.ToArray() ?? [],
            TerminalAdapterPosition = TerminalAdapterPosition,
            TerminalAdapterPositions = TerminalAdapterPositions,
            CsmDataProviderInput = CsmDataProviderInput.CloneSafe(),
            CreationTime = CreationTime
        };
        return item;
    }

    public override bool Equals(object obj)
    {
        // A null or a different type becomes null through the cast and yields false.
        return Equals(obj as ArrangementItemInput);
    }

    public bool Equals(ArrangementItemInput? other)
    {
        // Same instance short-circuits the property-by-property comparison.
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // CreationTime is left out on purpose, because it only fixes the sort order and is not
        // part of the item's identity.
        return other != null &&
            EqualityComparer<ArrangementItemTypeInfo>.Default.Equals(TypeInfo, other.TypeInfo) &&
            string.Equals(Id, other.Id) &&
            string.Equals(Name, other.Name) &&
            string.Equals(BaseTypeOrderNumber, other.BaseTypeOrderNumber) &&
            string.Equals(ControlElectronics, other.ControlElectronics) &&
            Compare.Double.IsEqual(CustomWidth, other.CustomWidth) &&
            string.Equals(BrakingResistor, other.BrakingResistor) &&
            string.Equals(ConnectedId, other.ConnectedId) &&
            EqualityComparer<ILineModuleConfigItemProvider>.Default.Equals(LineModuleConfigItemProvider,
                other.LineModuleConfigItemProvider) &&
            AssignedIds.SequenceEqualSafe(other.AssignedIds) &&
            CombiSlotType == other.CombiSlotType &&
            LineModuleArticleContainerIds.SequenceEqualSafe(
                other.LineModuleArticleContainerIds) &&
            TerminalAdapterPosition == other.TerminalAdapterPosition &&
            TerminalAdapterPositions.SequenceEqual(other.TerminalAdapterPositions) &&
            EqualityComparer<CsmDataProviderInput>.Default.Equals(CsmDataProviderInput, other.CsmDataProviderInput);
    }

    public override int GetHashCode()
    {
        // Uses the same members as Equals. Collections contribute a hash of their contents rather
        // than their reference, and CreationTime is likewise omitted.
        var hashCode = new HashCode();
        hashCode.Add(TypeInfo);
        hashCode.Add(Id);
        hashCode.Add(Name);
        hashCode.Add(BaseTypeOrderNumber);
        hashCode.Add(ControlElectronics);
        hashCode.Add(CustomWidth);
        hashCode.Add(BrakingResistor);
        hashCode.Add(ConnectedId);
        hashCode.Add(LineModuleConfigItemProvider);
        hashCode.Add(AssignedIds.GetEnumerableHashCode());
        hashCode.Add(CombiSlotType);
        hashCode.Add(LineModuleArticleContainerIds.GetEnumerableHashCode());
        hashCode.Add(TerminalAdapterPosition);
        hashCode.Add(TerminalAdapterPositions.GetEnumerableHashCode());
        hashCode.Add(CsmDataProviderInput);
        return hashCode.ToHashCode();
    }
}
