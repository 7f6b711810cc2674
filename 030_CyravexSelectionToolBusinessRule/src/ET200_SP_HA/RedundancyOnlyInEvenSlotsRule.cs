/*
 * Flags an ET200_SP_HA device when a periphery module sits on a multipart, non-pseudo terminal
 * block at an odd index of its merged, position-ordered slot list. When waits for the auto-rule
 * gate, drives OnDeviceSelected through IterateDevices, and marks itself done. The first hit adds
 * one violation and retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.SpHa;
using Cyravex.Rule;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class RedundancyOnlyInEvenSlotsRule : BaseDeviceRuleEt200SpHa
    {
        public RedundancyOnlyInEvenSlotsRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Slots of all racks are merged and sorted, so the list index i, not the slot number,
            // decides parity.
            var slots = device
                .GetArticlesUnplugged<Rack>(deviceGraph)
                .SelectMany(r =>r.GetSlots(deviceGraph, descending: false))
                .OrderBy(s => s.SlotPositionInRack)
                .ToList();

            for (var i = 0; i < slots.Count; i++)
            {
                var s = slots[i];
                if (Et200SpHaHelper.IsInterfaceModuleSlot(s)) continue;

                var module = GetModule(s);
                var terminalblock = GetTerminalblock(s);
                // Skipped interface-module slots keep their index and so still shift parity; for
                // example, a qualifying block at index 3 fails and one at index 4 passes.
                if (IsPeriphery(module) && IsMultipart(terminalblock) && !IsPseudoArticle(terminalblock) && i % 2 != 0)
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this
                    });

                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);

                    return;
                }
            }
        }

        public override bool When()
        {
            if (!base.When()) return false;
            if (!IsDone<AllAutoRulesCompletedRule>()) return false;
            IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");

            MarkAsDone<RedundancyOnlyInEvenSlotsRule>();

            return true;           
        }
    }
}
