/*
 * Caps the broad extension connector option at the current extension module count. Its value is
 * lowered when it exceeds the new cap. Its trigger is the extension module count id, the option
 * that SetExtensionModuleCount writes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions;

internal class SetBroadExtensionConnectorCountMax : TriggeredActionBase
{
    protected override bool IsPrefered(string id) => false;

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Accessories.ExtensionModuleCount";
        }
    }

    public override void Execute(IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalInt option = model.GetExtensionConnectorBroadOption();
        if (option == null)
        {
            return;
        }

        // A missing module count option or value gives a cap of 0; for example, with 3 modules a
        // value of 5 becomes 3.
        int maxValue = model.GetExtensionModuleCountOption()?.Value ?? 0;
        option.MaxValue = maxValue;
        if (option.Value > maxValue)
        {
            option.Value = maxValue;
        }
    }
}
