/*
 * Works in two phases. In OnDeviceSelected, for an S7_300 device whose first CPU lacks IsFailsafe
 * but which has modules found by the IsFailsafe property, it records a RuleConstraint holding the
 * graph and device in WhenResults. Then reads those results back and turns each well-formed pair
 * into a violation. Nothing is retracted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    ///     Outputs an info in case the CPU module is a standard module (not an F-CPU),
    ///     but failsafe modules (F-modules) are plugged in the racks.
    /// </summary>
    public class MixedStandardAndFailsafeModulesRule : PureBaseDeviceRule
    {
        public MixedStandardAndFailsafeModulesRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            if (null == device)
            {
                return;
            }

            // Only the first module returned for the Cpu article group is judged. A device without
            // one ends here with no result.
            var cpuModule = device
                .GetPluggedModulesInRacksByArticleGroup(
                    "Cpu",
                    deviceGraph,
                    ProductService
                ).FirstOrDefault();

            if (null == cpuModule)
            {
                return;
            }

            var isCpuFailsafe = ProductService.GetArticlePropertyValue(cpuModule.Mlfb, "IsFailsafe").AsBool();

            if (isCpuFailsafe)
            {
                return;
            }

            // These modules are found by the IsFailsafe article property rather than by article
            // group.
            var hasFailsafeModule = device
                .GetPluggedModulesInRacksByArticleProperty(
                    "IsFailsafe",
                    deviceGraph,
                    ProductService
                ).Any();

            if (!hasFailsafeModule)
            {
                return;
            }

            // The order matters: Then expects the graph at index 0 and the device at index 1.
            var involvedObjects = new object[] { deviceGraph, device };

            var wrr = new RuleConstraint(involvedObjects, this);

            WhenResults.Add(wrr);
        }

        public override void Then()
        {
            base.Then();

            // Entries that are not two-element arrays holding a graph followed by a device are
            // skipped without a violation.
            foreach (var involvedObjects in GetWhenResultObjects<object[]>())
            {
                if (involvedObjects.Length != 2)
                {
                    continue;
                }

                if (!(involvedObjects[0] is ISolutionGraph graph))
                {
                    continue;
                }

                if (!(involvedObjects[1] is Device device) || null == device)
                {
                    continue;
                }

                // The device serves as both Parent and Object, and the same graph and device pair
                // is passed on as InvolvedObjects.
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Parent = device,
                    Object = device,
                    InvolvedObjects = new object[] { graph, device },
                    Rule = this
                });
            }
        }

        public override bool When()
        {
            return base.When() && IterateDevices(target => "S7_300" == target.DeviceTypeId);
        }
    }
}
