/*
 * Applies the shared Scalance slot-assignment auto rule to ScalanceXRH300 devices, narrowing
 * selection to that type after the base When check. After the shared Then, it inserts this rule's
 * passed fact.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto
{
    public class SetSlotsToModulesAutoRule : BaseScalanceSetSlotsToModulesAutoRule
    {
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ScalanceXRH300" == d.DeviceTypeId);
        }


        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new Rule.Fact.RulePassedFact<SetSlotsToModulesAutoRule>(), this);
        }
    }
}
