/*
 * Checks each additional-terminal load group of an ET200_S device: the terminal module on the
 * group's first slot must not be lower than the one on its last slot. Load groups come from the
 * device's ILoadGroupsEt200SFact, and nothing is checked without that fact or without such groups.
 * Heights are read as the article property Height through ProductService. The first group whose
 * first-slot terminal is lower yields one error, and the device and its graph are then retracted.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200S.Facts;

namespace Cyravex.SelectionTool.Business.Rules.ET200S
{
    [Serializable]
    public class TerminalmoduleToHighForAdditionRule : BaseDeviceRuleEt200S
    {
        public TerminalmoduleToHighForAdditionRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null) return;

            var loadGroupsEt200SFact = FactLocator.Resolve<ILoadGroupsEt200SFact>(this).FirstOrDefault(fact => fact.Device == device);
            if (loadGroupsEt200SFact == null) return;
            if (!loadGroupsEt200SFact.LoadGroupsAdditionalTerminal.Any()) return;

            foreach (var lg in loadGroupsEt200SFact.LoadGroupsAdditionalTerminal)
            {
                // Ordering by slot position makes First and Last the lowest and highest slot of
                // the group; a one-module group compares a terminal with itself and never fails.
                var orderedLg = lg.Modules.OrderBy(mod => mod.GetSlotIncoming(deviceGraph).SlotPositionInRack);
                var firstSlotModule = orderedLg.First();
                var lastSlotModule = orderedLg.Last();
                var firstSlotModuleTerminal = firstSlotModule.GetAccessories(deviceGraph).FirstOrDefault(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Terminalmodule"));
                var lastSlotModuleTerminal = lastSlotModule.GetAccessories(deviceGraph).FirstOrDefault(acc => ProductService.IsMemberOfArticleGroup(acc.Mlfb, "Terminalmodule"));
                // Groups where either end module has no Terminalmodule accessory are skipped
                // rather than reported.
                if (null == firstSlotModuleTerminal || null == lastSlotModuleTerminal) continue;

                var firstSlotTerminalHeight = ProductService.GetArticlePropertyValue(firstSlotModuleTerminal.Mlfb, "Height");
                var lastSlotTerminalHeight = ProductService.GetArticlePropertyValue(lastSlotModuleTerminal.Mlfb, "Height");
                // Equal or falling heights pass; e.g. first 3 and last 2 passes, while first 2 and
                // last 3 is reported.
                if (firstSlotTerminalHeight >= lastSlotTerminalHeight) continue;
                // InvolvedObjects lists the last-slot height before the first-slot height.
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this, InvolvedObjects = new object[] { lastSlotTerminalHeight, firstSlotTerminalHeight } });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                // Returning after the first failing group keeps it to at most one violation per
                // device.
                return;
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return this.IterateDevices(d => "ET200_S" == d.DeviceTypeId);
        }
    }
}
