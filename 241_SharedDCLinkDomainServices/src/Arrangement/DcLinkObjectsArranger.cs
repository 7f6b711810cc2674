using System.Collections.Generic;
using System.Linq;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement;

/// <summary>
/// Builds the arrangement items of a DC link from its inputs and lays them out in rows: the
/// default or the user's order, splitters between rows and accumulated DC link currents.
/// Power components (active interface modules, basic line filters) take part only when the input
/// asks for them.
/// </summary>
public sealed class DcLinkObjectsArranger
{
    private readonly IArrangementItemFactory _itemFactory;

    public DcLinkObjectsArranger(IArrangementItemFactory itemFactory)
    {
        _itemFactory = itemFactory;
    }

    /// <summary>
    /// Returns the arranged rows and whether any power component is configured (shown or not).
    /// </summary>
    public (IReadOnlyList<IReadOnlyList<ArrangementItem>> ArrangedItems, bool IsPowerComponentsConfigured) Arrange(IHasArrangeableItems input)
    {
        var items = ArrangementItemHelper.CreateItems(input.ArrangementItemInputs, _itemFactory, input.DataForDcLink);
        var isPowerComponentsConfigured = items.Any(x => x.TypeInfo.MainType.IsAimOrBlf());

        var shownItems = input.ShowPowerComponents
            ? items
            : items.Where(x => !x.TypeInfo.MainType.IsAimOrBlf()).ToArray();

        var rows = ArrangementItemHelper.ArrangeItems(shownItems, input.OrderInfo).UpdateSplitters();
        AccumulatedCurrentUpdater.Update(rows);

        return (rows, isPowerComponentsConfigured);
    }
}
