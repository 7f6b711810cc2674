/*
 * Registers an action triggered by the "ArticleSelectionPage" element whose Execute is empty, so
 * firing the trigger leaves the model unchanged.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.WlanDistanceConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.WlanDistanceConfigurator.Core.TriggeredActions.Dialog;

internal class InitializeSelectionDialog : WlanDistanceConfiguratorTriggeredAction
{
    public InitializeSelectionDialog(WlanDistanceConfiguratorMetaInfos wlanDistanceConfiguratorMetaInfos) : base(wlanDistanceConfiguratorMetaInfos)
    {
    }
    public override IEnumerable<string> Triggers
    {
        get { yield return "ArticleSelectionPage"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
    }
}
