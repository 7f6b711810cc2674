/*
 * Restricts the base SIMATIC/SIPLUS catalog rule to S7_1500 devices. When adds a device-type
 * filter to the base checks, and Then inserts a passed fact for this rule after the base work.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SetSimaticSiplusCatalogRule : BaseSetSimaticSiplusCatalogRule
    {
        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }
        
        public override void Then()
        {
            base.Then();
            
            FactLocator.Insert(new RulePassedFact<SetSimaticSiplusCatalogRule>(), this);
        }
    }
}
