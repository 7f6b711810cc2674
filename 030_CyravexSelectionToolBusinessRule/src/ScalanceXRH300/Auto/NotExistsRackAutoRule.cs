/*
 * Narrows the shared Scalance missing-rack auto rule to ScalanceXRH300 devices after the base When
 * check. After the shared Then, it inserts this rule's passed fact.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ScalanceXRH300.Auto
{
    public class NotExistsRackAutoRule : BaseScalanceNotExistsRackAutoRule
    {
        public NotExistsRackAutoRule()
        {
            RuleType = "Auto";
        }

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

            FactLocator.Insert(new Cyravex.Rule.Fact.RulePassedFact<NotExistsRackAutoRule>(), this);
        }
    }
}
