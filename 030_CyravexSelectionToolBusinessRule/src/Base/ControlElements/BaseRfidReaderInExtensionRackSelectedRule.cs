/*
 * Base for rules that examine the RFID reader slots of each rack in a device. OnDeviceSelected
 * records each device graph as a constraint, and StepThroughDevicesWithExtensionRacks later visits
 * those graphs. For each rack that has slots, it asks the subclass through GetAffectedSlots which
 * slots to inspect and calls DoWorkOnSlot on each. It calls DoPostWorkStep once per device after
 * all of that device's racks. ErrorOrChanged is shared state that subclasses can set during the
 * walk and read in the post step.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    public abstract class BaseRfidReaderInExtensionRackSelectedRule : BaseDeviceAutoRule
    {
        protected bool ErrorOrChanged = false;

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        protected abstract void DoPostWorkStep(ISolutionGraph deviceGraph, Device device);

        protected void StepThroughDevicesWithExtensionRacks()
        {
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                foreach (var rack in device.GetArticlesUnplugged<Rack>(deviceGraph))
                {
                    var slots = rack.GetSlots(deviceGraph, false);
                    // Racks without slots are skipped, which also meets GetRfidReaderSlots' need
                    // for a non-empty list.
                    if (slots.Any())
                    {
                        foreach (var slot in GetAffectedSlots(slots))
                        {
                            DoWorkOnSlot(deviceGraph, device, rack, slots, slot);
                        }
                    }
                }
                DoPostWorkStep(deviceGraph, device);
            }
        }

        protected abstract IEnumerable<string> GetDeviceTypes();

        /// <summary>
        /// Returns the first Module among the slot's articles, or null; GetArticleInSlot instead
        /// returns the first article of any type.
        /// </summary>
        protected Module? GetAccessoryInSlot(ISolutionGraph solutionGraph, Slot slot)
        {
            return slot.GetArticlesAll(solutionGraph).OfType<Module>().FirstOrDefault();
        }

        protected Article? GetArticleInSlot(ISolutionGraph solutionGraph, Slot slot)
        {
            return slot.GetArticlesAll(solutionGraph).FirstOrDefault();
        }

        protected List<Slot> GetRfidReaderSlots(List<Slot> slotList)
        {
            // The list must be non-empty, and the rack is looked up in SolutionGraph.
            // Kp12ModuleCount gives the number of ordinary slots, and slots beyond it are reader
            // slots. With a count of 8, ten slots give the last slot (index 9) and index 8. Nine
            // slots give only the last, and eight or fewer give none.
            var rackMlfb = slotList.FirstOrDefault()!.GetRack(SolutionGraph).Mlfb!;
            var slotCount = ProductService.GetArticlePropertyValue(rackMlfb, "Kp12ModuleCount").AsInt();
            List<Slot> readerSlots = new();
            if (slotList.Count > slotCount)
            {
                readerSlots.Add(slotList.Last());
                if (slotList.Count > slotCount + 1)
                {
                    readerSlots.Add(slotList.ElementAt(slotCount));
                }
            }
            return readerSlots;
        }

        protected abstract IEnumerable<Slot> GetAffectedSlots(IOrderedEnumerable<Slot> slots);

        protected abstract void DoWorkOnSlot(ISolutionGraph solutionGraph, Device device, Rack rack,
            IOrderedEnumerable<Slot> slots, Slot affectedSlot);
    }
}
