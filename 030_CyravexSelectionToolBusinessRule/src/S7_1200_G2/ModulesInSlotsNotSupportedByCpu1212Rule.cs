/*
 * For an S7_1200_G2 device that contains a CPU in both the Cpu and Cpu1212C groups, reports an
 * error when any plugged module sits beyond slot 7. OnDeviceSelected marks the rule done, looks
 * for such a CPU among the plugged modules and only then checks the slot position of every module.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200_G2
{
    /// <summary>
    /// Inherits BaseDeviceRule directly, so unlike the rules built on BaseDeviceRuleS71200G2, its
    /// When has no all-auto-rules-completed fact check.
    /// </summary>
    public class ModulesInSlotsNotSupportedByCpu1212Rule : BaseDeviceRule
    {
        private const int LastSlotSupportedByCpu1212 = 7;

        public ModulesInSlotsNotSupportedByCpu1212Rule() : base()
        {
            this.RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);


            if (null == device)
            {
                return;
            }

            // Runs as soon as a device is found, before the CPU and slot checks, so it happens
            // even when no 1212C CPU is present.
            this.MarkAsDone<ModulesInSlotsNotSupportedByCpu1212Rule>();

            var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

            if(false == modules.Any(HasCpu1212))
            {
                return;
            }

            if(modules.Any(module => PluggedInNotSupportedSlot(module, deviceGraph)))
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            }
        }

        private bool PluggedInNotSupportedSlot(Module module, ISolutionGraph solutionGraph) 
        {
            // Example: a module at position 8 gives 8 > 7 and a violation, while a module at
            // position 7 passes.
            return module.GetSlotIncoming(solutionGraph).SlotPositionInRack > LastSlotSupportedByCpu1212;
        }

        private bool HasCpu1212(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, groupName: "Cpu") &&
                   ProductService.IsMemberOfArticleGroup(module.Mlfb, groupName: "Cpu1212C");
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1200_G2" == d.DeviceTypeId);
        }
    }
}
