/*
 * Warns when the first Cpu-group module found in an S7_300 device's racks has no MemoryCard-group
 * accessory. Devices without a CPU get no warning, and only that first CPU is checked even if more
 * are plugged.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: NoMemoryCardForCpuRule
    /// </summary>
    [Description("Checks if the matching memory card for the selected CPU is included to increase the storage space of the working program and the data blocks.")]
    public class NoMemoryCardForCpuRule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public NoMemoryCardForCpuRule()
        {
            RuleType = "Warning";
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // get all modules plugged in racks and filter all CPUs
            var cpu = device.GetArticlesPluggedInRacks<Module>(deviceGraph).FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));

            if (null != cpu)
            {
                // get cpu accessories
                var cpuAccessories = cpu.GetAccessories(deviceGraph).ToList();

                // check if there are accessories
                if (cpuAccessories.Any())
                {
                    // get memory cards
                    if (!cpuAccessories.Where(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "MemoryCard")).Any())
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this
                        });
                    }
                }
                else
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });
                }
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
