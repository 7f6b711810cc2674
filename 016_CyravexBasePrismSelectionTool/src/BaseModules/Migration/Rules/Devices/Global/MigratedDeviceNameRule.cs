/*
 * A one-shot options-phase rule: it requires an OptionGroupsFact that contains a General_Group,
 * throwing a MigrationException otherwise, and then records its passed fact.
 */
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Rules.Devices.Global;
public class MigratedDeviceNameRule : BaseOptionsPhaseRule
{
    public override bool When()
    {
        if(!base.When())
            return false;

        // The passed fact inserted by Then keeps this rule from firing again.
        if(FactLocator.Exists<OptionRulePassedFact<MigratedDeviceNameRule>>(this))
            return false;

        return true;
    }

    public override void Then()
    {
        base.Then();
        // Only the first OptionGroupsFact is looked at; both lookups throw a MigrationException
        // when the fact or its General_Group is missing.
        var opGroupsFact = FactLocator.Resolve<OptionGroupsFact>(this).FirstOrDefault() ?? throw new MigrationException("No OptionGroupsFact");
        var generalGroup = ModelQueryHelper.GetIdentifiable(opGroupsFact.OptionGroups, Ids.General_Group) as OptionGroup ?? throw new MigrationException("No General_Group in OptionGroupsFact");

        FactLocator.Insert(new OptionRulePassedFact<MigratedDeviceNameRule>(), this);
    }

}
