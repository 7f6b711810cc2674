/*
 * On each import configurator trigger, gives the conflict repair option three fixed resource keys
 * as choices: import into a new group, no import, and import with replace. The list goes to the
 * base class helper, which applies it to the option and selects a value.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;

internal class ConflictRepairValues : TriggeredAction
{
    public ConflictRepairValues(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ImportConfigurator";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var optionString = StructureHelper.GetConflictRepairOption(model);
        var list = new List<string>
        {
            "TiaPortal.ImportConfigurator.ConflictPage.ImportInNewGroup",
            "TiaPortal.ImportConfigurator.ConflictPage.NoImport",
            "TiaPortal.ImportConfigurator.ConflictPage.ImportWithReplace"
        };
        SetAvailableValuesAndSelectValue(optionString, list);
    }
}
