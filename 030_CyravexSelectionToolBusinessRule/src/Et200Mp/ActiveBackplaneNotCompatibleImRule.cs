/*
 * Reports an error for an ET200_MP device with a truthy ActiveBackplaneBus when an Interfacemodule
 * is plugged in its racks but no HighFeature module is. After adding the violation it retracts the
 * device from FactLocator.
 */
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class ActiveBackplaneNotCompatibleImRule : BaseDeviceRuleEt200Mp
    {
        public ActiveBackplaneNotCompatibleImRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (!device.GetProperty("ActiveBackplaneBus").IsTruthy())
            {
                return;
            }

            // Having no interface module ends the check. So does any HighFeature module in the
            // racks, even one that is not itself the interface module.
            if (!IsIm(device) || IsHighFeature(device)) return;

            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            FactLocator.Retract(device);
        }

        private bool IsIm(Device device)
        {
            return device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Any(m=>ProductService.IsMemberOfArticleGroup(m.Mlfb,"Interfacemodule"));
        }

        private bool IsHighFeature(Device device)
        {
            return device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).Any(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, "HighFeature"));
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
