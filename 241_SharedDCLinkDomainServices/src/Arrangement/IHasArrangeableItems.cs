using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Helpers;

namespace Shared.DCLink.DomainServices.Arrangement;

/// <summary>
/// Supplies the inputs, current order and data needed to build and arrange items.
/// </summary>
public interface IHasArrangeableItems
{
    /// <summary>
    /// Gets all arrangement inputs.
    /// </summary>
    IEnumerable<ArrangementItemInput> ArrangementItemInputs { get; }

    /// <summary>
    /// Gets the in <see cref="ArrangementOrderData"/>
    /// </summary>
    IEnumerable<ArrangementOrderData> OrderInfo { get; }

    DataForDcLink DataForDcLink { get; }

    /// <summary>
    /// Tells whether power component items take part in the arrangement.
    /// </summary>
    bool ShowPowerComponents { get; }
}
