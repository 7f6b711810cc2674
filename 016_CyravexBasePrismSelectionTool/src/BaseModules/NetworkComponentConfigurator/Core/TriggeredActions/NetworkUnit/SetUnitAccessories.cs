/*
 * Keeps each network unit row's accessories list matching the accessory codes for its selected
 * device. UpdateRow gets the codes from NetworkComponentConfiguratorHelper and resizes the list to
 * that count through UpdateCount. It then fills the i-th ordered element with the i-th code via
 * UpdateAccessoryRow. It runs on the NetworksUnits and Device triggers.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

internal class SetUnitAccessories : NetworkUnitTriggeredActionBase
{
    /// <summary>
    /// Passed to UpdateCount on every row update.
    /// </summary>
    private readonly ConfiguratorFactory _configuratorFactory;

    public SetUnitAccessories(INetworkComponentConfiguratorHost configuratorHost, ConfiguratorFactory configuratorFactory) : base(configuratorHost)
    {
        _configuratorFactory = configuratorFactory;
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "NetworksUnits";
            yield return "Device";
        }
    }

    private void UpdateAccessoryRow(IGraph model, UserSelectionConfiguratorListElement listElement, string mlfb)
    {
        UserSelectionConfiguratorOptionalString accessoryMlbfOption = StructureHelper.GetAccessoryMlfbOption(model, listElement);
        UserSelectionConfiguratorOptionalBool accessoryEnabledOption = StructureHelper.GetAccessoryEnabledOption(model, listElement);
        // The enabled flag is set to true only while it is unset, so an earlier value stays when
        // the device or the units change again.
        if (!accessoryEnabledOption.HasValue)
        {
            accessoryEnabledOption.Value = true;
        }

        // Each element is offered exactly one value, its own accessory code.
        SetAvailableValuesAndSelectValue(accessoryMlbfOption, Enumerable.Repeat(mlfb, 1));
    }

    protected override void UpdateRow(IGraph model, UserSelectionConfiguratorListElement row)
    {
        UserSelectionConfiguratorList accessoriesList = StructureHelper.GetAccessoriesList(model, row);

        UserSelectionConfiguratorOptionalString deviceOption = StructureHelper.GetDeviceOption(model, row);
        List<string> accessories = NetworkComponentConfiguratorHelper.GetAccessoriesValues(deviceOption, ServiceWrapper.ProductService).ToList();

        UserSelectionConfiguratorListHelper.UpdateCount(model, accessoriesList, accessories.Count, _configuratorFactory);

        List<UserSelectionConfiguratorListElement> accessoriesElements = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, accessoriesList).ToList();

        // The loop indexes accessories by the element index, so it relies on UpdateCount leaving
        // the list with accessories.Count elements in matching order.
        for (int i = 0; i < accessoriesElements.Count; i++)
        {
            UpdateAccessoryRow(model, accessoriesElements[i], accessories[i]);
        }
    }
}
