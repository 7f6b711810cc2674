/*
 * For each network unit row, fills an unset unit name with a numbered default and an unset unit
 * factor with its minimum value. Values already present are left untouched. It runs on the
 * NetworksUnits and RemoteNetworksType triggers.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

internal class SetUnitNameAndFactor : NetworkUnitTriggeredActionBase
{
    /// <summary>
    /// Key passed to ServiceWrapper.GetProgramText to obtain the base text of default unit names.
    /// </summary>
    private const string UnitNameDefault = "RemoteNetworksConfigurator.NetworkUnit.UnitName.Default";

    public SetUnitNameAndFactor(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "NetworksUnits";
            yield return "RemoteNetworksType";
        }
    }

    protected override void UpdateRow(IGraph model, Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorListElement row)
    {
        string name = ServiceWrapper.GetProgramText(UnitNameDefault);
        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalString unitNameOption = StructureHelper.GetUnitNameOption(model, row);

        if (!unitNameOption.HasValue)
        {
            // The number is Sorting plus one: a row with Sorting 0 gets the default text followed
            // by _1, and Sorting 2 gets _3.
            unitNameOption.Value = name + "_" + (row.Sorting + 1);
        }

        Cyravex.Talnedor.Base.UserSelection.Engine.Model.UserSelectionConfiguratorOptionalInt unitFactorOption = StructureHelper.GetUnitFactorOption(model, row);

        if (!unitFactorOption.HasValue)
        {
            unitFactorOption.Value = unitFactorOption.MinValue;
        }
    }
}
