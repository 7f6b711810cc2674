/*
 * Fires on the root name and fills the Connection option with the fixed connection choices from
 * SimaticNetConstants, then selects a value through the base helper. The Connection value set here
 * is what the other actions and ClearList check before doing any work.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper;
using Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.ValueObjects;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Core.TriggeredAction;

internal class InitializeMainPage : SimaticNetSoftwareConfiguratorTriggeredAction
{
    public InitializeMainPage(SimaticNetSoftwareConfiguratorMetaInfos metaInfos) : base(metaInfos) { }

    public override IEnumerable<string> Triggers
    {
        get { yield return "SimaticNetSoftwareConfigurator"; }
    }

    public override void Execute(Graph.IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var connectionOption = SimaticNetSoftwareConfiguratorStructureHelper.GetConnectionOption(model);
        SetAvailableValuesAndSelectValue(connectionOption, SimaticNetConstants.Connections);
    }
}
