/*
 * Raises one info per ET200_SP device that lists every article in the "Interfacemodule" group
 * found in any slot of the device's unplugged racks. The articles from all racks and slots are
 * gathered in one query and attached as involved objects. A device without such articles gets no
 * info.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using DeviceExtensions = Cyravex.Business.SelectionTool.Model.Extensions.DeviceExtensions;
using RackExtensions = Cyravex.Business.SelectionTool.Model.Extensions.RackExtensions;
using SlotExtensions = Cyravex.Business.SelectionTool.Model.Extensions.SlotExtensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class NoAddressSpaceReservedForStatusRule : BaseDeviceRuleEt200Sp, IAcknowledgeableRule
    {
        public NoAddressSpaceReservedForStatusRule()
        {
            RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
                return;

            // SelectMany flattens racks into slots and slots into articles, so matches from every
            // rack end up in one list for a single violation.
            List<Article> interfaceModules = device.GetArticlesUnplugged<Rack>(deviceGraph)
                .SelectMany(rack => rack.GetSlots(deviceGraph))
                .SelectMany(slot => slot.GetArticlesAll(deviceGraph))
                .Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule"))
                .ToList();

            // OfType<object> turns the list into an object array. Two interface modules give one
            // violation with two involved objects.
            if (interfaceModules.Any())
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = interfaceModules.OfType<object>().ToArray()
                });
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
