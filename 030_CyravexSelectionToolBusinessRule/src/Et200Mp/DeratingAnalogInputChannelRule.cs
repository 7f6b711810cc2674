/*
 * Raises an acknowledgeable info for an ET200_MP device that has at least one ordered module in
 * the InputSize article group. The base OnDeviceSelected runs first. A null device, or a device
 * with no such module, produces nothing.
 */
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class DeratingAnalogInputChannelRule : BaseDeviceRuleEt200Mp, IAcknowledgeableRule
    {
        public DeratingAnalogInputChannelRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var device = GetDevice(deviceGraph);

            if (device == null)
            {
                return;
            }
            // The query is lazy; Any below enumerates it only until the first InputSize module is
            // found.
            var modules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph).Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "InputSize"));

            if (!modules.Any())
            {
                return;
            }

            ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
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
