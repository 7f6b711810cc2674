/*
 * Auto rule for S7_400 devices that spreads modules needing several slots over adjacent rack
 * slots. A rack module with a SlotCount above one that already holds that many slots just has them
 * tidied: the first is shown and the rest hidden. Otherwise the following positions are plugged
 * and hidden until an occupied slot stops it. Afterwards the device subgraph is replaced and
 * passed facts are inserted.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.S7_400.Auto
{
    public class SetSlotsForModuleAutoRule : BaseDeviceAutoRule
    {
        public SetSlotsForModuleAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            Device device = GetDevice(deviceGraph);
            // Modules without a SlotCount property are dropped; if none are left, the rule returns
            // before any graph replacement.
            List<Module> modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).Where(mod => !ProductService.GetArticlePropertyValue(mod.Mlfb, "SlotCount").IsNull).ToList();
            if (!modules.Any())
            {
                return;
            }

            foreach (var module in modules)
            {
                int slotCount = ProductService.GetArticlePropertyValue(module.Mlfb, "SlotCount").AsInt();
                if (slotCount == 1)
                {
                    continue;
                }

                // Sorted by position, so the first slot is the module's lowest position.
                List<Slot> slots = module.GetSlotsIncoming(deviceGraph).OrderBy(slot => slot.SlotPositionInRack).ToList();
                List<int> slotPositions = slots.Select(sl => sl.SlotPositionInRack).ToList();
                // When the module already occupies as many slots as it needs, only visibility is
                // set: the lowest slot is shown and the others are hidden.
                if (slotPositions.Count == slotCount)
                {
                    foreach (var slot in slots)
                    {
                        if (slot == slots.First())
                        {
                            if (!slot.Visible) slot.Visible = true;
                            continue;
                        }
                        if (slot.Visible) slot.Visible = false;
                    }
                    continue;
                }

                // E.g. SlotCount 3 with the module at position 4 checks positions 5 and 6; with an
                // empty position list, FirstOrDefault gives 0, so positions 1 and 2 are checked.
                for (int i = 1; i < slotCount; i++)
                {
                    Slot slot = deviceGraph.GetParent<Rack>(module).GetSlot(deviceGraph, sl => sl.SlotPositionInRack == slotPositions.FirstOrDefault() + i);
                    if (null != slot)
                    {
                        if (null != slot.PluggedModule(deviceGraph))
                        {
                            // An occupied slot ends the spreading for this module and leaves any
                            // later positions unplugged; a position with no slot is simply
                            // skipped.
                            break;
                        }
                        slot.Plug(module, solutionGraph);
                        slot.Visible = false;
                    }
                }
            }

            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
        }
        public override bool When()
        {
            if (base.When())
            {
                return IterateDevices(d => "S7_400" == d.DeviceTypeId);
            }
            return false;
        }

        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SetSlotsForModuleAutoRule>(), this);
        }
    }
}
