/*
 * Applies the base Simatic/Siplus catalog rule to S7_400 devices only. After the base Then, it
 * inserts a passed fact typed to this rule, the kind of fact other rules resolve to check what has
 * run.
 */
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    public class SetSimaticSiplusCatalogRule : BaseSetSimaticSiplusCatalogRule
    {
        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetSimaticSiplusCatalogRule>(), this);
        }
        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_400" == d.DeviceTypeId);
            }
            return false;
        }
    }
}
