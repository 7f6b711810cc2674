/*
 * For each network unit row, walks the ordered children of that row's antenna accessories unit
 * list. It gives each element's Braridex unit factor option its minimum value when it has none,
 * and leaves values already set as they are. It runs for the AntennaAccessories trigger and relies
 * on the base class to hand it each row.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.AntennaAccessoriesUnit;

internal class SetAntennaAccessoriesUnitFactor : NetworkUnitTriggeredActionBase
{
    public SetAntennaAccessoriesUnitFactor(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "AntennaAccessories";
        }
    }

    protected override void UpdateRow(IGraph model, UserSelectionConfiguratorListElement row)
    {
        UserSelectionConfiguratorList antennaAccessoriesUnitList = StructureHelper.GetAntennaAccessoriesUnitList(model, row);

        // ToList takes the ordered children as a fixed list before any option is written in the
        // loop.
        foreach (UserSelectionConfiguratorListElement listElement in UserSelectionConfiguratorListHelper.GetOrderedChildren(model, antennaAccessoriesUnitList).ToList())
        {
            // This reads the Braridex unit count option of the antenna accessory element, not of the
            // row.
            UserSelectionConfiguratorOptionalInt unitFactor = StructureHelper.GetBraridexUnitFactorOption(model, listElement);
            if (!unitFactor.HasValue)
            {
                unitFactor.Value = unitFactor.MinValue;
            }
        }
    }
}
