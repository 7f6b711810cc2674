/*
 * Warns about each redundant device from the MRP ring base whose MRP ports are not all in use, or
 * whose ring configuration uses interfaces other than the CPUs' MRP interfaces. Every other
 * redundant device gets a conformity.
 */
using System;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class RedundantDeviceDoesNotUseAllPortsRule : MrpRingRequiringRuleBase
    {
        public RedundantDeviceDoesNotUseAllPortsRule() :
            base()
        {
            RuleType = "Warning";
        }

        public override void Then()
        {
            // The rule marks itself done before the base class runs, so other rules can test
            // IsDone on it.
            MarkAsDone<RedundantDeviceDoesNotUseAllPortsRule>();
            base.Then();

            foreach (var redundantDevice in RedundantDevices)
            {
                if (!RingCalculator.AreAllMrpPortsUsed(SolutionGraph, redundantDevice) || RingNotValidBecauseOfNetworkInterfaces(redundantDevice))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = redundantDevice,
                        Rule = this,
                        InvolvedObjects = new object[] { redundantDevice.Name }
                    });
                }
                else
                {
                    Conformities.Add(new RuleConformity { Object = redundantDevice, Rule = this });
                }
            }
        }

        private bool RingNotValidBecauseOfNetworkInterfaces(Device device)
        {
            // This is true only when a ring configuration exists. A device without a ring is
            // judged on port use alone.
            return RingCalculator.IsRingConfiguration(
                       SolutionGraph, device)
                && !RingCalculator.IsRingConfigurationWithOnlyCpusMrpNetworkInterfaces(
                       SolutionGraph, device);
        }
    }
}
