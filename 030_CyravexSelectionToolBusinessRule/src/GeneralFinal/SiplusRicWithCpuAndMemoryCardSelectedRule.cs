/*
 * Raises an acknowledgeable warning on a controller when a SiplusRic device and that controller
 * both carry a memory card. When queues each SiplusRic device with an unplugged memory-card
 * accessory and marks the rule done. Then follows each queued device to its controller and records
 * a violation or a conformity on that controller.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class SiplusRicWithCpuAndMemoryCardSelectedRule : BaseRule, IAcknowledgeableRule
    {
        public SiplusRicWithCpuAndMemoryCardSelectedRule()
        {
            this.RuleType = "Warning";
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            foreach (Device device in SolutionGraph.GetIdentifiables<Device>().
                Where(d => d.DeviceTypeId == "SiplusRic").
                Where(SiplusRicHasMemoryCard))
            {
                this.WhenResults.Add(new RuleConstraint(device, this));
            }

            // When returns true even if no SiplusRic device qualified, and Then then has nothing
            // to report.
            this.MarkAsDone<SiplusRicWithCpuAndMemoryCardSelectedRule>();
            return true;
        }

        public override void Then()
        {
            base.Then();
            foreach (Device device in this.GetWhenResultObjects<Device>())
            {
                // A SiplusRic device with no EngineeringSoftware connection to an S7_1500, S7_400
                // or S7_300 device produces neither a violation nor a conformity.
                Device controller = this.GetController(device);
                if (controller == null)
                    continue;

                if (this.ControllerHasMemoryCard(controller))
                    this.ConstraintViolations.Add(new RuleConstraintViolation(controller, this));
                else
                    this.Conformities.Add(new RuleConformity {Object = controller, Rule = this});
            }
        }

        private Device GetController(Device siplusRicDevice)
        {
            // Only direct outgoing connections are followed, and when several controllers are
            // connected the first one found is used.
            return SolutionGraph
                .GetDirectOutgoingConnections(siplusRicDevice)
                .Where(c => c.ConnectionType == "EngineeringSoftware")
                .Select(c => c.Target)
                .OfType<Device>()
                .FirstOrDefault(IsController);
        }

        private static bool IsController(Device d)
        {
            return d.DeviceTypeId == "S7_1500" || d.DeviceTypeId == "S7_400" || d.DeviceTypeId == "S7_300";
        }

        /// <summary>
        /// A memory card counts only when it is an accessory of a CPU or interface module plugged
        /// into the controller's racks; cards on other modules are ignored.
        /// </summary>
        private bool ControllerHasMemoryCard(Device controller)
        {
            foreach (var module in controller.GetArticlesPluggedInRacks<Module>(this.SolutionGraph))
            {
                if (this.IsCpuOrIm(module) && module.GetAccessories(this.SolutionGraph).Any(this.IsMemoryCard))
                    return true;
            }

            return false;
        }

        private bool IsCpuOrIm(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") || ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule");
        }

        private bool IsMemoryCard(Accessory accessory)
        {
            return ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "MemoryCard");
        }

        /// <summary>
        /// On the SiplusRic side the memory card must be among the articles not plugged into a
        /// rack, unlike on the controller side.
        /// </summary>
        private bool SiplusRicHasMemoryCard(Device siplusRic)
        {
            return siplusRic
                .GetArticlesUnplugged<Accessory>(this.SolutionGraph)
                .Any(this.IsMemoryCard);
        }
    }
}
