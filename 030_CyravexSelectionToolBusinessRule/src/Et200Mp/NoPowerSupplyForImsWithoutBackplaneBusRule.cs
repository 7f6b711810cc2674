/*
 * Reports an error for an "ET200_MP" device when its first plugged interface module lacks the
 * PowerConsumptionBackplaneBus property and the device's racks hold a power-supply article. The
 * violation names the slot of the power supply with the lowest rack position. Devices without an
 * interface module, or whose interface module has that property, are left alone. A device with no
 * power supply in a named slot is also left alone.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    /// <summary>
    /// Das Interface-Modul benötigt eine eigene Versorgung über ein PowersModule, wenn es nicht über einen Rückwandbus versorgt werden kann
    /// </summary>
    public class NoPowerSupplyForImsWithoutBackplaneBusRule : BaseDeviceRuleEt200Mp
    {
        public NoPowerSupplyForImsWithoutBackplaneBusRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            // Only the first interface module found is checked.
            var pluggedIm = PluggedIm(SolutionGraph, device);

            // wenn kein IM verbaut ist, wird keine Aussage hierüber getroffen!
            if (pluggedIm == null)
            {
                return;
            }

            if (IsSuppliedByBackplane(pluggedIm))
            {
                return;
            }

            // Slots are ordered by SlotPositionInRack. Articles without a slot map to null, which
            // sorts first and is then skipped by FirstOrDefault. E.g. supplies in slots 4 and 1
            // yield the slot at 1.
            var pos = device.GetArticlesAllPluggedInRacks<Article>(SolutionGraph)
                .Where(IsPowerSupply)
                .Select(ps => ps.GetSlotIncoming(SolutionGraph))
                .OrderBy(slot => slot?.SlotPositionInRack)
                .FirstOrDefault(pos => pos != null);

            // No violation is added when no power supply exists or its slot has no name.
            var name = pos?.Name;
            if (name != null)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    InvolvedObjects = new object[] { name },
                    Rule = this
                });
            }
        }

        private bool IsPowerSupply(Article article)
        {
            return ProductService.IsMemberOfArticleGroup(article.Mlfb, "PowerSupply");
        }

        private bool IsSuppliedByBackplane(Article article)
        {
            // The mere presence of the property counts; its value is not read.
            return ProductService.HasProperty(article.Mlfb, "PowerConsumptionBackplaneBus");
        }

        private Module PluggedIm(ISolutionGraph deviceGraph, Device device)
        {
            return SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService).FirstOrDefault();
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }

    }
}
