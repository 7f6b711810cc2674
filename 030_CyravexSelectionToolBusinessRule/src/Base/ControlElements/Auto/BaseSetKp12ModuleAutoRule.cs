/*
 * Base for auto rules that add modules with Mlfb "TST_0000001-Panel-KP12" to unplugged racks in
 * the "RackAdvanced" group. During device selection it compares each rack's Kp12ModuleCount
 * property with the KP12 modules already plugged. It collects free slots for any shortfall and
 * stores the per-rack plans as one WhenResult per device. Then flattens these plans, creates one
 * module per target slot in SolutionGraph, and replaces each affected device subgraph once.
 */
namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Graph;
    using Cyravex.Rule;
    using Cyravex.SelectionTool.Business.Rules.Base.ValueObjects;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class BaseSetKp12ModuleAutoRule : BaseDeviceAutoRule
    {
        protected BaseSetKp12ModuleAutoRule()
        {
            this.RuleType = "Auto";
        }

        /// <summary>
        /// Creates a fresh module through SolutionFactory for each target slot and adds it to
        /// targetGraph.
        /// </summary>
        private void AddKp12Modules(ISolutionGraph targetGraph, NewKp12Module newKp12Module)
        {
            _ = targetGraph ?? throw new ArgumentNullException("targetGraph");
            _ = newKp12Module ?? throw new ArgumentNullException("newKp12Module");

            foreach (var slot in newKp12Module.TargetSlots)
            {
                var newSolutionElement = SolutionFactory.CreateModule("TST_0000001-Panel-KP12") as Article;
                slot.Add(newSolutionElement, targetGraph);
            }
        }

        /// <summary>
        /// Returns the first slot, in GetSlots order, at or after startSlotPosition that has
        /// neither a module nor an accessory, or null when there is none. A negative start throws
        /// IndexOutOfRangeException.
        /// </summary>
        private Slot GetFreeSlot(ISolutionGraph solutionGraph, Rack extensionUnit, int startSlotPosition)
        {
            _ = solutionGraph ?? throw new ArgumentNullException(nameof(solutionGraph));
            _ = extensionUnit ?? throw new ArgumentNullException(nameof(extensionUnit));

            if (0 > startSlotPosition)
            {
                throw new IndexOutOfRangeException($"The desired position is outside the range. (Value='{startSlotPosition}')");
            }

            return extensionUnit.GetSlots(solutionGraph, slot => slot.SlotPositionInRack >= startSlotPosition).FirstOrDefault(slot => !slot.HasModuleOrAccessory(solutionGraph));
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            if (null == deviceGraph)
            {
                return;
            }

            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var neededKp12Modules = new List<NewKp12Module>();
            // ToList materialises the filtered racks before their slots and modules are queried.
            foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph).Where(rack => ProductService.IsMemberOfArticleGroup(rack.Mlfb, "RackAdvanced")).ToList())
            {
                var countOfKp12ModulesToInsert = ProductService.GetArticlePropertyValue(rack.Mlfb, "Kp12ModuleCount");
                // Only already plugged modules with exactly the KP12 Mlfb count toward the target.
                var pluggedModules = rack.GetPluggedModules(deviceGraph).Where(module => module.Mlfb == "TST_0000001-Panel-KP12").ToList();

                // Equal counts need nothing. If more are plugged than required, the loop below
                // runs zero times, so nothing is removed.
                if (countOfKp12ModulesToInsert.AsInt() != pluggedModules.Count)
                {
                    var freeSlots = new List<Slot>();
                    var startPosition = 0;

                    // Example: with a target of 3 and 1 plugged, the loop makes two passes. If the
                    // first free slot is at position 2, the next search starts at 3. A pass that
                    // finds no slot adds nothing, so a rack may get fewer slots than its
                    // shortfall.
                    for (var i = 0; i < countOfKp12ModulesToInsert.AsInt() - pluggedModules.Count; i++)
                    {
                        var freeSlot = this.GetFreeSlot(deviceGraph, rack, startPosition);
                        if (null != freeSlot)
                        {
                            startPosition = freeSlot.SlotPositionInRack + 1;
                            freeSlots.Add(freeSlot);
                        }
                    }

                    // A rack with no free slot contributes no plan.
                    if (freeSlots.Any())
                    {
                        var newKp12Module = new NewKp12Module(rack, freeSlots) { Device = device, DeviceGraph = deviceGraph };
                        neededKp12Modules.Add(newKp12Module);
                    }
                }
            }

            if (neededKp12Modules.Any())
            {
                // All rack plans of this device go into one RuleConstraint as a list, which Then
                // reads back as IEnumerable<NewKp12Module>.
                this.WhenResults.Add(new RuleConstraint(neededKp12Modules, this));
            }
        }

        public override void Then()
        {
            base.Then();

            // SelectMany merges the per-device lists into one list of rack plans.
            var newKp12Modules = this.GetWhenResultObjects<IEnumerable<NewKp12Module>>().SelectMany(newKp12Module => newKp12Module).ToList();
            foreach (var newKp12Module in newKp12Modules)
            {
                this.AddKp12Modules(this.SolutionGraph, newKp12Module);
            }

            // Grouping by device and graph uses anonymous-type equality on both. Each device
            // subgraph is therefore replaced once, after all its racks have their modules, rather
            // than once per rack.
            foreach (var group in newKp12Modules.GroupBy(newKp12Module => new { newKp12Module.Device, newKp12Module.DeviceGraph }))
            {
                RuleHelper.ReplaceDeviceSubGraph(group.Key.DeviceGraph, group.Key.Device, this, this.SolutionGraph, this.FactLocator);
            }
        }
    }
}
