/*
 * For each network unit row, recomputes which data transmission values are offered from that row's
 * connection option. It runs whenever the Connection trigger fires.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Helpers;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.NetworkComponentConfigurator.Core.TriggeredActions.NetworkUnit;

internal class SetUnitDataTransmissions : NetworkUnitTriggeredActionBase
{
    public SetUnitDataTransmissions(INetworkComponentConfiguratorHost configuratorHost) : base(configuratorHost)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Connection";
        }
    }

    protected override void UpdateRow(IGraph model, UserSelectionConfiguratorListElement row)
    {
        UserSelectionConfiguratorOptionalString connectionOption = StructureHelper.GetConnectionOption(model, row);

        UserSelectionConfiguratorOptionalString dataTransmissionOption = StructureHelper.GetDataTransmissionOption(model, row);

        // The current connection option is passed whole to GetUnitDataTransmissionValues, so the
        // offered set follows that row's connection. The result is then applied to the data
        // transmission option through SetAvailableValuesAndSelectValue.
        IEnumerable<string> availableValues = NetworkComponentConfiguratorHelper.GetUnitDataTransmissionValues(connectionOption);

        SetAvailableValuesAndSelectValue(dataTransmissionOption, availableValues);
    }
}
