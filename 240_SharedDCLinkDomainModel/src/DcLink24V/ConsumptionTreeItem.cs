using Compare = Siemens.Sizer.Significance.Compare;
namespace Shared.DCLink.DomainModel.DcLink24V;

using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.PowerSupply24V;
using Siemens.Sizer.Significance;

/// <summary>
///     Consumption tree item model
/// </summary>
public class ConsumptionTreeItem : IEquatable<ConsumptionTreeItem>, ICloneable<ConsumptionTreeItem>
{
    /// <summary>
    ///     gets or sets id
    /// </summary>
    public GraphId Id { get; init; } = new();

    /// <summary>
    ///     gets and sets connect Id
    /// </summary>
    public GraphId? ConnectedId { get; init; }

    /// <summary>
    ///     gets and sets consumer name
    /// </summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>
    ///     gets and sets the image Id
    /// </summary>
    public string ImageId { get; init; } = string.Empty;

    /// <summary>
    ///     gets and sets consumer consumption
    /// </summary>
    public double OwnConsumption { get; init; }

    /// <summary>
    ///     gets own and child consumption
    /// </summary>
    public double CurrentConsumption => this.OwnConsumption + (this.Items?.Sum(x => x.Include
        ? x.CurrentConsumption
        : 0) ?? 0);

    /// <summary>
    ///     gets and sets bool value whether the consumer is a line module or not
    /// </summary>
    public bool IsLineModule { get; init; }

    /// <summary>
    ///     gets and sets bool value whether consumer is splitted or not
    /// </summary>
    public bool Splitted { get; init; }

    /// <summary>
    ///     gets and sets child consumer items
    /// </summary>
    public IEnumerable<ConsumptionTreeItem> Items { get; init; } = [];

    /// <summary>
    ///     get and sets bool value to include the consumer to the calculation
    /// </summary>
    public bool Include { get; init; } = true;

    /// <summary>
    ///     Get and sets the consumer typeof type
    /// </summary>
    public TypeOfConstruction TypeOfConstruction { get; init; }

    /// <summary>
    ///     Compares this instance with another
    /// </summary>
    /// <param name="obj"> cpmpare object</param>
    public override bool Equals(object? obj)
    {
        // Any argument that is not a ConsumptionTreeItem becomes null here, so it compares
        // unequal.
        return this.Equals(obj as ConsumptionTreeItem);
    }

    /// <summary>
    ///     Compares this instance with another
    /// </summary>
    /// <param name="other"> cpmpare object</param>
    public virtual bool Equals(ConsumptionTreeItem? other)
    {
        // CurrentConsumption is own consumption plus the totals of included children, recursively,
        // so an excluded child drops out together with its whole subtree. For example, own 2.0
        // with an included child of 1.5 and an excluded child of 3.0 gives 3.5. The && chain stops
        // at the first mismatch.
        return other != null
                && this.Id == other.Id
                && this.Name == other.Name
                && this.ImageId == other.ImageId
                && this.ConnectedId == other.ConnectedId
                && this.IsLineModule == other.IsLineModule
                && this.Splitted == other.Splitted
                && this.Include == other.Include
                && Compare.Double.IsEqual(this.OwnConsumption, other.OwnConsumption)
                && Compare.Double.IsEqual(this.CurrentConsumption, other.CurrentConsumption)
                && this.Items.SequenceEqualSafe(other.Items)
                && this.TypeOfConstruction == other.TypeOfConstruction;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        HashCode hashCode = new();
        hashCode.Add(this.Id);
        hashCode.Add(this.Name);
        hashCode.Add(this.ImageId);
        hashCode.Add(this.ConnectedId);
        // Items and CurrentConsumption each walk the whole subtree, so hashing cost grows with
        // tree size.
        hashCode.Add(this.Items.GetEnumerableHashCode());
        hashCode.Add(this.OwnConsumption);
        hashCode.Add(this.CurrentConsumption);
        hashCode.Add(this.Splitted);
        hashCode.Add(this.IsLineModule);
        hashCode.Add(this.Include);
        hashCode.Add(this.TypeOfConstruction);
        return hashCode.ToHashCode();
    }

    /// <summary>
    ///     Clone a consumption tree item
    /// </summary>
    /// <returns>clone consumption tree item</returns>
    public virtual ConsumptionTreeItem Clone()
    {
        // The clone shares no child items with the source. Children are cloned recursively and
        // collected into an array, so a lazy Items sequence is enumerated once here. Id and
        // ConnectedId are copied with a with expression, and a null ConnectedId stays null.
        return new ConsumptionTreeItem
        {
            Id = this.Id with { },
            Name = this.Name,
            ImageId = this.ImageId,
            OwnConsumption = this.OwnConsumption,
            IsLineModule = this.IsLineModule,
            Splitted = this.Splitted,
            ConnectedId = this.ConnectedId is not null ? this.ConnectedId with { } : null,
            Items = this.Items.CloneEnumerable().ToArray(),
            Include = this.Include,
            TypeOfConstruction = this.TypeOfConstruction
        };
    }
}
