/*
 * Limits the shared slot-to-module rule to "ScalanceXCM100_XCH100" devices. When returns the
 * IterateDevices result after the base check, and Then adds a passed fact for this rule after the
 * base action.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;

using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXCM100_XCH100.Auto
{
    public class SetSlotsToModulesAutoRule : BaseScalanceSetSlotsToModulesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXCM100_XCH100" == d.DeviceTypeId);
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetSlotsToModulesAutoRule>(), this);
        }
    }
}
