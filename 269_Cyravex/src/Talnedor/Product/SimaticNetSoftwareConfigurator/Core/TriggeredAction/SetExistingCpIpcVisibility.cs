/*
 * Shows the ExistingIpc option unless the connection is Individually, and hides it in that mode;
 * its triggers are Connection and the root name. The same Individually value makes
 * SetCommunicationProcessors and SetAvailableSoftware return early, so the IPC choice is hidden
 * exactly when those actions ignore it.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.TriggeredAction;

internal class SetExistingCpIpcVisibility : SimaticNetSoftwareConfiguratorTriggeredAction
{
    public SetExistingCpIpcVisibility(SimaticNetSoftwareConfiguratorMetaInfos metaInfos) : base(
        metaInfos) { }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Connection";
            yield return "SimaticNetSoftwareConfigurator";
        }
    }

    public override void Execute(Graph.IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>
        changedOptions)
    {
        var existingCpIpcOption = SimaticNetSoftwareConfiguratorStructureHelper.GetExistingCpIpcOption(model);
        var connectionOption = SimaticNetSoftwareConfiguratorStructureHelper.GetConnectionOption(model);
        existingCpIpcOption.Visible
            = !connectionOption.ValueIsEqualTo("SimaticNetSoftwareConfigurator.Connection.Individually");
    }
}
