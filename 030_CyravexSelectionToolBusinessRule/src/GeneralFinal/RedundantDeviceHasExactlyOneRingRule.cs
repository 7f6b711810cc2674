/*
 * Records a MrpDeviceHasExactlyOneCorrectRingFact for each highly available, redundant S71500
 * device that has a CPU and is named by neither a MrpDeviceHasNoRingFact nor a
 * MrpDeviceHasMultipleRingsFact. Those facts come from the no-ring and more-than-one-ring rules,
 * so When() waits until both are done. The ring path is found by exploring from the CPU with the
 * MRP-ring interface filter.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal.Facts;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class RedundantDeviceHasExactlyOneRingRule : RedundantDeviceRuleBase
    {
        public RedundantDeviceHasExactlyOneRingRule() :
            base()
        {
            RuleType = "Auto";
        }

        public override void Then()
        {
            base.Then();

            MarkAsDone<RedundantDeviceHasExactlyOneRingRule>();
            foreach (var device in S71500Devices)
            {
                if (!Calculator.IsHighlyAvailableAndRedundant(device))
                {
                    continue;
                }

                // Only the first CPU module in the racks is used as the start of the exploration.
                var cpu = device.GetArticlesPluggedInRacks<Module>(SolutionGraph).FirstOrDefault(IsCpu);
                if (null == cpu)
                {
                    continue;
                }

                // The device is excluded if either earlier rule has recorded a fact for it.
                if (!HasExactlyOneRing(device))
                {
                    continue;
                }

                // The filter must be set before AllWaysFromTo, because the explorer reads it
                // during the walk.
                NetworkExplorer.NetworkInterfaceFilter = RingCalculator.FilterNotMrpRingInterfacesOfCpu(device, SolutionGraph);
                var ways = NetworkExplorer.AllWaysFromTo(SolutionGraph, cpu);

                // The fact stores only the first way found.
                var fact = new MrpDeviceHasExactlyOneCorrectRingFact(device, ways.First().ToList());
                FactLocator.Insert(fact, this);
            }
        }

        private bool HasExactlyOneRing(Device device)
        {
            var noRingFacts = FactLocator.Facts.OfType<MrpDeviceHasNoRingFact>();
            var multipleRingFacts = FactLocator.Facts.OfType<MrpDeviceHasMultipleRingsFact>();
            return noRingFacts.All(f => f.Device != device) &&
                multipleRingFacts.All(f => f.Device != device);
        }

        public override bool When()
        {
            // Both prerequisite rules must have run, or the fact lookups would find nothing and
            // every device would look like it has one ring.
            if (!IsDone<RedundantDeviceHasMoreThanOneRingRule>())
            {
                return false;
            }

            if (!IsDone<RedundantDeviceHasNoRingConfigurationRule>())
            {
                return false;
            }

            if (!base.When())
            {
                return false;
            }

            return true;
        }
    }
}
