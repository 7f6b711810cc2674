namespace Shared.DCLink.DomainServices.Arrangement.Validation;

using System.Collections.Generic;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.Common.DomainModel.Commons;

/// <summary>
/// A record that has all the required inputs and output variables for the pipes which will
/// implement arrangement validation.
/// </summary>
public record ArrangementValidationPipeInput
{
    /// <summary>
    /// Items and the limits are stored by reference and are not copied or null-checked, so changes
    /// the caller makes to the lists later are visible to the pipes.
    /// </summary>
    public ArrangementValidationPipeInput(
        ProductDimensions limits,
        IReadOnlyList<IReadOnlyList<ArrangementItem>> items,
        int orderedBridgesPackCount)
    {
        Limits = limits;
        Items = items;
        OrderedBridgesPackCount = orderedBridgesPackCount;
    }

    /// <summary>
    /// Defines the width and height limits of the section which is being validated.
    /// </summary>
    public ProductDimensions Limits { get; }

    /// <summary>
    /// Defines the items to be validated within the section.
    /// </summary>
    public IReadOnlyList<IReadOnlyList<ArrangementItem>> Items { get; }

    /// <summary>
    /// Defines the total number of bridge packs in the order. Only applicable for
    /// Single section switchboards.
    /// </summary>
    public int OrderedBridgesPackCount { get; }
}
