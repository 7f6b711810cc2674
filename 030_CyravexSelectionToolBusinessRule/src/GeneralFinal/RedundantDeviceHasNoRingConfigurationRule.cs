/*
 * Warns about each redundant device for which RingCalculator finds no ring configuration, and
 * records a MrpDeviceHasNoRingFact for it. Every other redundant device gets a conformity. The
 * exactly-one-ring rule waits for this rule to be done and reads those facts.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class RedundantDeviceHasNoRingConfigurationRule : RedundantDeviceRuleBase
    {
        public RedundantDeviceHasNoRingConfigurationRule() :
            base()
        {
            RuleType = "Warning";
        }

        public override void Then()
        {
            base.Then();
            // Marking done here is what the exactly-one-ring rule checks in its When().
            MarkAsDone<RedundantDeviceHasNoRingConfigurationRule>();
            foreach (var device in RedundantDevices)
            {
                if (!RingCalculator.IsRingConfiguration(SolutionGraph, device))
                {
                    // The fact goes in with the violation, so the exactly-one-ring rule skips this
                    // device.
                    FactLocator.Insert(new MrpDeviceHasNoRingFact(device), this);
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = [device]
                    });
                    continue;
                }
                Conformities.Add(new RuleConformity { Object = device, Rule = this });
            }
        }
    }
}
