/*
 * For each network unit row, recomputes the offered device values from the row's connection and
 * data transmission options plus the product service. It runs on the DataTransmission trigger.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

internal class SetUnitDevices : NetworkUnitTriggeredActionBase
{
    public SetUnitDevices(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "DataTransmission";
        }
    }

    protected override void UpdateRow(IGraph model, UserSelectionConfiguratorListElement row)
    {
        UserSelectionConfiguratorOptionalString connectionOption = StructureHelper.GetConnectionOption(model, row);
        UserSelectionConfiguratorOptionalString dataTransmissionOption = StructureHelper.GetDataTransmissionOption(model, row);

        UserSelectionConfiguratorOptionalString deviceOption = StructureHelper.GetDeviceOption(model, row);

        // The device values are derived from both the connection and the data transmission option
        // of the same row, read as they stand when this runs. The result is applied to the device
        // option.
        IEnumerable<string> availableValues = NetworkComponentConfiguratorHelper.GetUnitDeviceValues(connectionOption, dataTransmissionOption, ServiceWrapper.ProductService);

        SetAvailableValuesAndSelectValue(deviceOption, availableValues);
    }
}
