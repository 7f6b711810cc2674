/*
 * Warns when the rightmost module in an ET200S device's racks is a power module, except one in
 * article group "PowermoduleConnectionPmx". Modules plugged in racks are sorted by the position of
 * their incoming slot, and the last one decides.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{

    public class PowermoduleIsLastModuleRule : BaseDeviceRuleEt200S
    {

        public PowermoduleIsLastModuleRule()
        {
            RuleType = "Warning";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Sorting is by SlotPositionInRack only, so with several racks, modules from different
            // racks interleave by position.
            List<Module> plugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph).OrderBy(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack).ToList();

            // This rule does not apply
            if (!plugged.Any())
                return;

            var lastModule = plugged.Last();
            // For example, modules A and B followed by a power module give a warning, while ending
            // with a PowermoduleConnectionPmx power module does not.
            if (ProductService.IsMemberOfArticleGroup(lastModule.Mlfb, "Powermodule") && !ProductService.IsMemberOfArticleGroup(lastModule.Mlfb, "PowermoduleConnectionPmx"))
            {
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }

    }
}
