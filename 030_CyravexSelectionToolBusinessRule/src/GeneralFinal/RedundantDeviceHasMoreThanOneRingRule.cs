/*
 * Warns about each highly available, redundant S71500 device whose CPU has more than two ways
 * through the MRP-ring-filtered network. For each such device it inserts a
 * MrpDeviceHasMultipleRingsFact, which the exactly-one-ring rule reads. Devices that are not
 * highly available and redundant, or that have no CPU module, get a conformity without a network
 * check.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using System;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class RedundantDeviceHasMoreThanOneRingRule : RedundantDeviceRuleBase
    {
        public RedundantDeviceHasMoreThanOneRingRule() :
            base()
        {
            RuleType = "Warning";
        }

        public override void Then()
        {
            base.Then();
            // The rule is marked done after the base class runs, which unblocks the
            // exactly-one-ring rule.
            MarkAsDone<RedundantDeviceHasMoreThanOneRingRule>();

            foreach (var device in S71500Devices)
            {
                if (!Calculator.IsHighlyAvailableAndRedundant(device))
                {
                    Conformities.Add(new RuleConformity { Object = device, Rule = this });
                    continue;
                }
                var cpu = device.GetArticlesPluggedInRacks<Module>(SolutionGraph).FirstOrDefault(IsCpu);
                if (null == cpu)
                {
                    Conformities.Add(new RuleConformity { Object = device, Rule = this });
                    continue;
                }

                // The shared explorer filter must be set before HasMoreThanOneRing, which walks
                // the network with it.
                NetworkExplorer.NetworkInterfaceFilter = RingCalculator.FilterNotMrpRingInterfacesOfCpu(device, SolutionGraph);
                if (!HasMoreThanOneRing(cpu))
                {
                    Conformities.Add(new RuleConformity { Object = device, Rule = this });
                    continue;
                }

                // The fact is inserted together with the violation, so later rules can exclude
                // this device.
                FactLocator.Insert(new MrpDeviceHasMultipleRingsFact(device), this);
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = [device]
                });
            }
        }

        private bool HasMoreThanOneRing(Module cpu)
        {
            var allWaysFromTo = NetworkExplorer.AllWaysFromTo(SolutionGraph, cpu);
            // Up to two ways pass. Two ways give a conformity; three give a violation.
            return allWaysFromTo.Count() > 2;
        }
    }
}
