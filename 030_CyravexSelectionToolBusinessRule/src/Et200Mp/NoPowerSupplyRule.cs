/*
 * Raises an acknowledgeable info for an "ET200_MP" device once for each rack from
 * GetArticlesUnplugged<Rack> that holds a power-supply article but no interface module also in the
 * "Profibus" group.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Business.Rules;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class NoPowerSupplyRule : BaseDeviceRuleEt200Mp, IAcknowledgeableRule
    {
        public NoPowerSupplyRule()
        {
           RuleType = "Info";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            var unpluggedModules = device.GetArticlesUnplugged<Rack>(deviceGraph);
            foreach (var resultRack in unpluggedModules)
            {
                var slots = resultRack.GetSlots(deviceGraph).ToList();
                // Both tests look at every article in every slot of the rack. E.g. a power supply
                // beside a non-Profibus interface module triggers the info, while a power supply
                // beside a Profibus one does not.
                if (slots.Any(slot => slot.GetArticlesAll(deviceGraph).Any(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply"))))
                {
                    if (!slots
                            .SelectMany(slot => slot.GetArticlesAll(deviceGraph).Where(article => ProductService.IsMemberOfArticleGroup(article.Mlfb, "Interfacemodule")))
                            .Any(im => ProductService.IsMemberOfArticleGroup(im.Mlfb, "Profibus")))
                    {
                        // Several qualifying racks add several violations for the same device.
                        ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
