/*
 * Reports an error for an S1500 device when a redundant CPU is plugged in its racks while the
 * active backplane bus is switched on. A violation with no involved objects is added and the
 * device is retracted from FactLocator.
 */
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class RCpusAndBackplaneBusNotCompatibleRule : PureBaseDeviceRule
    {
        public RCpusAndBackplaneBusNotCompatibleRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (device == null) return;

            var pluggedArticlesInRack = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).ToList();
            // A module counts only if it belongs to both the redundant article group and the Cpu
            // group.
            if (!pluggedArticlesInRack.Any(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, ArticleProperties.Values.ArticleGroup.Redundant) && ProductService.IsMemberOfArticleGroup(a.Mlfb, "Cpu")))
                return;

            if (!ActiveBackplaneBusHelper.IsActiveBackplaneBusActive(device))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = []
            });
            FactLocator.Retract(device);
        }

        public override bool When()
        {
            if (!base.When() || !IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500))
                return false;

            // Whenever the device filter passes, this marks WrongCpuImForRedundancyRule as done,
            // not this rule, so that flag is set after either rule's When.
            MarkAsDone<WrongCpuImForRedundancyRule>();
            return true;
        }
    }
}
