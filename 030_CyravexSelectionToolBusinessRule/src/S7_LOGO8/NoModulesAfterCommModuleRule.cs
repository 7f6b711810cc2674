/*
 * An error rule that forbids ordinary modules to the right of a communication or LogoCmr module in
 * a LOGO8 rack. For each such module, it compares slot positions against every other plugged
 * module in the device's first unplugged rack. On the first offence, it records a violation on the
 * device and retracts both the device and its graph from the facts.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    public class NoModulesAfterCommModuleRule : BaseDeviceRuleS7Logo8
    {
        public NoModulesAfterCommModuleRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var modulesForLeftSlot = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(device, new[] { nameof(ArticleGroup.CommunicationModule), nameof(ArticleGroup.LogoCmr) }, deviceGraph, ProductService)?.ToList();
            // A device with no communication or LogoCmr module has nothing to check.
            if (modulesForLeftSlot is null || !modulesForLeftSlot.Any())
            {
                return;
            }

            foreach (var commModule in modulesForLeftSlot)
            {
                Slot moduleSlot = commModule.GetSlotIncoming(deviceGraph);
                if (null == moduleSlot)
                {
                    // Every module in these groups must have an incoming slot; otherwise its
                    // position cannot be compared and the rule fails.
                    throw new RuleException(this, "a plugged module has no suitable slot.");
                }

                Rack rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
                if (null == rack)
                {
                    return;
                }

                // Except removes all communication and LogoCmr modules, so they never count
                // against each other, and modules without a slot are skipped. For example, a
                // communication module at position 3 with a digital module at 4 is a violation; a
                // digital module at 2 is not.
                if (rack.GetPluggedModules(deviceGraph).Except(modulesForLeftSlot).Select(mod => mod.GetSlotIncoming(deviceGraph)).Any(slot => slot != null && slot.SlotPositionInRack > moduleSlot.SlotPositionInRack))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                    // Only one violation is recorded per device, because the device is retracted
                    // and checking stops.
                    return;
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }
    }
}
