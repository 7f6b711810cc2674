/*
 * Auto rule for devices with an active backplane bus that makes each module needing more than one
 * slot occupy consecutive slots. For every plugged module whose SlotCount is above one,
 * OnDeviceSelected either fixes slot visibility when it already holds the right number of slots,
 * queues it for disposal when it holds none, or calls PlugArticleOnNeededSlots to extend it over
 * the following slots. _disposeList is shared by both methods and reset on each run; if extending
 * fails, a NotEnoughFreeSlotsFact is inserted for the device and the module's first slot, and the
 * run stops without disposing anything or replacing the sub-graph.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base.Facts;

namespace Cyravex.SelectionTool.Business.Rules.Base
{
    public abstract class SetSlotsForModuleAutoRuleBase : BaseDeviceAutoRule
    {
        private List<Module> _disposeList;

        protected SetSlotsForModuleAutoRuleBase()
        {
            RuleType = Rule.RuleTypes.Auto;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var targetGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);

            if (!device.GetProperty("ActiveBackplaneBus").IsTruthy())
            {
                return;
            }
            // The null-conditional makes modules without a SlotCount property compare as false and
            // drop out, so only counts of two or more remain.
            var moreThanOneSlotModules = device
                .GetArticlesAllPluggedInRacks<Module>(deviceGraph)
                .Where(mod => ProductService.GetArticlePropertyValue(mod.Mlfb, "SlotCount")?.AsInt() > 1)
                .ToList();

            _disposeList = new List<Module>();
            foreach (var module in moreThanOneSlotModules)
            {
                // The value is read again without a null check; the filter above kept only modules
                // where it was present.
                var neededSlotCount = ProductService.GetArticlePropertyValue(module.Mlfb, "SlotCount").AsInt();
                var moduleSlots = module
                    .GetSlotsIncoming(deviceGraph)
                    .OrderBy(slot => slot.SlotPositionInRack)
                    .ToList();
                // Example: a module with SlotCount 2 already in two slots is only adjusted so its
                // first slot is visible and the second hidden.
                if (moduleSlots.Count == neededSlotCount)
                {
                    UpdateSlotsVisibility(moduleSlots);
                    continue;
                }
                
                if (moduleSlots.Count == 0)
                {
                    _disposeList.Add(module);
                    continue;
                }

                // Extension starts from the lowest-positioned slot the module already holds.
                var plugged = PlugArticleOnNeededSlots(deviceGraph, targetGraph, moduleSlots.FirstOrDefault(), module,
                    moreThanOneSlotModules, neededSlotCount);

                if (!plugged)
                {
                    // Only the first module that cannot be placed is reported; modules already
                    // queued in _disposeList are not disposed in this run.
                    FactLocator.Insert(new NotEnoughFreeSlotsFact(device, moduleSlots.First()), this);
                    return;
                }
            }

            foreach (var mod in _disposeList)
            {
                mod.Dispose();
            }
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, targetGraph, FactLocator);
        }

        private bool PlugArticleOnNeededSlots(ISolutionGraph sourceGraph, ISolutionGraph targetGraph,
            Slot startSlot, Module targetModule, IReadOnlyCollection<Module> moreThanOneSlotModules, int neededSlotCount)
        {
            // Walks neededSlotCount minus one successor slots after startSlot, three for SlotCount
            // 4, plugging targetModule into each and hiding it so only the leading slot stays
            // visible.
            var targetSlot = startSlot.GetSuccessorSlot(sourceGraph);
            for (var i = 1; i < neededSlotCount; i++)
            {
                if(null == targetSlot)
                {
                    return false;
                }

                // For this one article number, a hidden successor slot ends the walk with false.
                if (targetModule.Mlfb.Equals("6ES7505-0RB00-0AB0") && !targetSlot.Visible)
                {
                    return false;
                }
                
                var plugged = targetSlot.PluggedModule(sourceGraph);
                var pluggedModule = moreThanOneSlotModules
                    .Except(new [] {targetModule})
                    .FirstOrDefault(mod => mod.Equals(plugged));
                // A successor slot held by another module is taken over only if that module is
                // also a multi-slot module; any other occupant stops the walk.
                if (plugged != null && pluggedModule == null)
                {
                    return false;
                }

                // The displaced module is unplugged and queued; disposal happens only after every
                // module was handled without failure.
                if (plugged != null)
                {
                    targetSlot.Unplug();
                    _disposeList.Add(plugged);
                }
                
                targetSlot.Plug(targetModule, targetGraph);
                targetSlot.Visible = false;
                targetSlot = targetSlot.GetSuccessorSlot(sourceGraph);
            }

            return true;
        }

        /// <summary>
        /// The first element is compared on each pass; it is made visible and all later slots are
        /// hidden.
        /// </summary>
        private static void UpdateSlotsVisibility(IReadOnlyCollection<Slot> moduleSlots)
        {
            foreach (var slot in moduleSlots)
            {
                if (slot == moduleSlots.First())
                {
                    if (!slot.Visible)
                    {
                        slot.Visible = true;
                    }
                    continue;
                }

                if (slot.Visible)
                {
                    slot.Visible = false;
                }
            }
        }
    }
}
