using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using static Cyravex.Business.SelectionTool.Model.Mlfbs.Et200M;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto
{
    /// <summary>
    /// Keeps a safety separator module directly in front of every Sil3 module that requires one,
    /// and removes separators that no longer sit in front of such a module.
    /// </summary>
    public class SeparatorModuleAutoRule : BaseDeviceAutoRule
    {
        /// <summary>
        /// Creates the rule.
        /// </summary>
        public SeparatorModuleAutoRule()
        {
            RuleType = "Auto";
        }

        private bool AddSeparatorModule(ISolutionGraph deviceGraph, Rack rack, ISolutionGraph solutionGraph)
        {
            var isSeparatorModuleAdded = false;

            // Sorted from the highest slot position down, so slots inserted for one module do not
            // shift the positions of modules still to be handled.
            var sortedSepRequiredModules = rack.GetPluggedModules(deviceGraph)
                                               .Where(m => ProductService.IsMemberOfArticleGroup(m.Mlfb, 
                                                                                                 "SeparatorModuleRequired")
                                                        && m["FailsafeType"] as string == "Sil3")
                                               .OrderByDescending(mm => mm.GetSlotsIncoming(deviceGraph)
                                                                          .First().SlotPositionInRack)
                                               .ToList();

            // The 'Separator Module Required' modules are sorted by the slot position.
            if (!sortedSepRequiredModules.Any())
                return isSeparatorModuleAdded;

            foreach (var sepRequiredModule in sortedSepRequiredModules)
            {
                // Lets via the slot of the module, determine the separator slot and module.
                var slot = sepRequiredModule.GetSlotsIncoming(deviceGraph).First();
                var predecessorSlot = slot.GetPredecessorSlot(deviceGraph);

                // Only when there is a predecessor for the separator.
                if (predecessorSlot != null)
                {
                    // Lets determine if the slot is pluged with a separator module.
                    var predecessorArticle = predecessorSlot.ParentArticle(deviceGraph);

                    if (predecessorArticle != null)
                    {
                        // True when another Sil3 module that needs a separator sits at a lower
                        // position than the current one.
                        var moduleBeforePredecessorSlot = 
                            sortedSepRequiredModules.Any(m => m.GetSlotsIncoming(deviceGraph).First().SlotPositionInRack 
                                                            < slot.SlotPositionInRack);

                        // A separator already in front is kept only when no other required module
                        // lies further left; otherwise it is removed and its slot freed.
                        if (ProductService.IsMemberOfArticleGroup(predecessorArticle.Mlfb, 
                                                                  "SeparatorModule"))
                        {
                            // The separator module is plugged in slot of the predecessor. 
                            // If there is no other separator required module inside we can leave it there.
                            if (!moduleBeforePredecessorSlot)
                                continue;

                            // If there is another separator needed in front of the predecessor,
                            // the article must be deleted and leaved predecessors slot empty.
                            // The slot will be used for the current 'Separator Required' module. 
                            solutionGraph.Remove(predecessorArticle);

                            // If the predecessor slot has no name, remove this slot.
                            if (string.IsNullOrEmpty(predecessorSlot.Name))
                                rack.RemoveSlot(predecessorSlot, solutionGraph);

                            continue;
                        }
                        else
                        {
                            // It should be an empty slot. Article is null. 
                            // We can use this slot for the next separator module.
                            if (moduleBeforePredecessorSlot)
                                continue;
                        }
                    }
                }

                var newSeparatorSlot = new Slot();

                // The predecessor slot cannot be used for this separator slot.
                // There is an other slot just for the separator module.
                if (predecessorSlot == null || !string.IsNullOrEmpty(predecessorSlot.Name))
                {
                    rack.InsertSlot(newSeparatorSlot, slot.SlotPositionInRack, solutionGraph);
                }
                else
                {
                    // The predecessor slot can be used because there is no fix slot.
                    newSeparatorSlot = predecessorSlot;
                }

                // Plug the separator module into the new or empty slot.
                InsertSeparatorModuleInSlot(solutionGraph, newSeparatorSlot);
                isSeparatorModuleAdded = true;
            }

            return isSeparatorModuleAdded;
        }

        /// <summary>
        /// Walks every plugged separator and removes it unless its successor slot holds a Sil3
        /// module that requires a separator.
        /// </summary>
        private bool CheckSeparatorModule(ISolutionGraph deviceGraph, Rack rack, ISolutionGraph solutionGraph)
        {
            var isSeparatorModuleRemoved = false;

            var sepModules = rack.GetPluggedModules(deviceGraph)
                                 .Where(IsSeparatorModule);

            foreach (var sepModule in sepModules)
            {
                // The slot where the separator module is pluged.
                var separatorSlot = sepModule.GetSlotsIncoming(deviceGraph)
                                    .FirstOrDefault() as Slot;

                if (separatorSlot == null)
                    continue;

                // Check if there is an other module successor this separator module.
                var successor = separatorSlot.GetSuccessorSlot(deviceGraph);

                if (successor != null)
                {
                    var successorModule = successor.PluggedModule(deviceGraph);

                    if (successorModule != null && ProductService.IsMemberOfArticleGroup(successorModule.Mlfb, 
                                                                                         "SeparatorModuleRequired")
                        && successorModule["FailsafeType"] as string == "Sil3")
                    {
                        // Check if there is a module plugged in the free / empty slot in front of this sparator module.
                        // Then this module needs a new separator slot and the module needs to be moved there.

                        var predecessor = separatorSlot.GetPredecessorSlot(deviceGraph);

                        // When no predecessor available - continue with next separator module.
                        if (predecessor == null)
                            continue;

                        // True when the slot in front holds a bus unit for two 40 mm modules.
                        var isArticleAtSlotBeforeSeparator = predecessor.GetArticlesAll(deviceGraph).Any(art =>
                                                             ActivBusModules.GetBusUnitsForTwo40MmModules.Contains(art.Mlfb));

                        if (isArticleAtSlotBeforeSeparator)
                        {
                            // Determine the index of the predecessor slot and compute the new index for a new slot we need
                            // to have for the free separator slot.
                            var newSlot = new Slot { Name = $"{int.Parse(predecessor.Name) + 1:d}" };

                            rack.InsertSlot(newSlot, separatorSlot.SlotPositionInRack, solutionGraph);

                            // Also push the names of following slots.
                            var successorSlots = rack.GetSlots(deviceGraph,
                                                               sl => sl.SlotPositionInRack 
                                                               > separatorSlot.SlotPositionInRack)
                                                         .OrderBy(sl => sl.SlotPositionInRack)
                                                         .ToList();

                            // Every following named slot is bumped by one, e.g. "5" becomes "6";
                            // an unnamed slot takes its predecessor's number plus one and the
                            // separator slot loses its name.
                            foreach (var successorSlot in successorSlots)
                            {
                                if (!string.IsNullOrEmpty(successorSlot.Name))
                                {
                                    successorSlot.Name = $"{int.Parse(successorSlot.Name) + 1:d}";
                                }
                                else
                                {
                                    successorSlot.Name = $"{int.Parse(successorSlot.GetPredecessorSlot(deviceGraph)
                                                                                   .Name) + 1:d}";

                                    // Only one slot should have no name - here we have the case that the separator slot 
                                    // has a name and the other not, so remove the separator.
                                    separatorSlot.Name = string.Empty;
                                }
                            }

                            isSeparatorModuleRemoved = true;
                        }

                        // The name moves from the separator slot to an unnamed successor, so the
                        // separator slot becomes the unnamed one and can be removed later.
                        if (!string.IsNullOrEmpty(separatorSlot.Name) 
                            && string.IsNullOrEmpty(successor.Name))
                        {
                            successor.Name = separatorSlot.Name;
                            separatorSlot.Name = string.Empty;
                            isSeparatorModuleRemoved = true;
                        }

                        continue;
                    }
                }

                // Remove separator module and slot when not needed.
                solutionGraph.Remove(sepModule);

                // Named slots stay in the rack after their separator is removed; only unnamed
                // slots are deleted.
                if (string.IsNullOrEmpty(separatorSlot.Name))
                    rack.RemoveSlot(separatorSlot, solutionGraph);

                isSeparatorModuleRemoved = true;
            }

            return isSeparatorModuleRemoved;
        }

        private void InsertSeparatorModuleInSlot(ISolutionGraph solutionGraph, Slot separatorSlot)
        {
            // The separator is added as an ordered module and gets a cover accessory marked as
            // created by this rule.
            var separatorModule = new Module("6ES7195-7KF00-0XA0")
            {
                                  IsOrder = true
            };

            separatorSlot.Add(separatorModule, solutionGraph);

            var coverArticle = SolutionFactory.CreateAccessory("6ES7195-7HG00-0XA0");
            ((KeyValueContainer<string, object>)coverArticle).AddProperty("CreatedByAutoRule", 
                                                                          bool.TrueString);
            separatorModule.Add(coverArticle, solutionGraph);
        }

        /// <summary>
        /// For actions when a device is selected.
        /// </summary>
        /// <param name="deviceGraph">The currently selected device.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // main graph
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            var device = GetDevice(deviceGraph);

            // but we work on the device graph
            var rack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();

            if (rack == null)
            {
                return;
            }

            // Non-short-circuit | so the check also runs when separators were just added; the
            // subgraph is replaced if either step changed it.
            if (AddSeparatorModule(deviceGraph, rack, solutionGraph) 
                | CheckSeparatorModule(deviceGraph, rack, solutionGraph))
            {
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }

        public override void Then()
        {
            base.Then();

            FactLocator.Insert(new RulePassedFact<SeparatorModuleAutoRule>(), this);
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // Applies only to ET200_M devices.
            return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
        }

        private bool IsSeparatorModule(Module m)
        {
            return ProductService.IsMemberOfArticleGroup(m.Mlfb, 
                                                         "SeparatorModule");
        }
    }
}
