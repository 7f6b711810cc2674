using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    /// <summary>
    /// Base implementation for a rule which checks for the existance of at least one cpu within a device.
    /// </summary>
    public abstract class BaseNoCpuRule : BaseDeviceRule
    {
        protected BaseNoCpuRule()
        {
            RuleType = "Warning";
        }

        /// <summary>
        /// Sealed so derived rules change only the context, not the check: one violation per device
        /// when no plugged module belongs to the "Cpu" group.
        /// </summary>
        protected sealed override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var cpus = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(IsCpu);
            if (cpus.Any())
                return;

            ConstraintViolations.Add(
                new RuleConstraintViolation
                {
                    Object = device,
                    Rule   = this
                }
            );
        }

        private bool IsCpu(Module module) => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu");
    }
}
