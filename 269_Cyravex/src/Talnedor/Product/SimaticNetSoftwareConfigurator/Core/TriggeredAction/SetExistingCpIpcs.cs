/*
 * Offers the existing CPs from the meta infos as the choices of the ExistingIpc option; its only
 * trigger is the root name. Unlike the other actions, it uses the Try variant of the select
 * helper. The same GetExistingCps source also sets the ExistingProcessors row count in the
 * factory's ClearList.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.TriggeredAction;

internal class SetExistingCpIpcs : SimaticNetSoftwareConfiguratorTriggeredAction
{
    public SetExistingCpIpcs(SimaticNetSoftwareConfiguratorMetaInfos metaInfos) : base(
        metaInfos) { }

    public override IEnumerable<string> Triggers
    {
        get { yield return "SimaticNetSoftwareConfigurator"; }
    }

    public override void Execute(Graph.IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject>
            changedOptions)
    {
        var existingCpIpcOption = SimaticNetSoftwareConfiguratorStructureHelper.GetExistingCpIpcOption(model);
        var existingCpIpcStrings = SimaticNetSoftwareConfiguratorHelper.GetExistingCps(
            SimaticNetSoftwareConfiguratorMetaInfos);

        SetAvailableValuesAndTrySelectValue(existingCpIpcOption, existingCpIpcStrings);
    }
}
