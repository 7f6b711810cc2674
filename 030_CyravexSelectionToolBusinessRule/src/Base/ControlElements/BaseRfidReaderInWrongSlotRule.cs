/*
 * Reports an error on each Reader module that sits in a slot other than the rack's RFID reader
 * slots. The affected slots are all slots minus those from GetRfidReaderSlots, compared with
 * Except, and no per-device post work is done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    public abstract class BaseRfidReaderInWrongSlotRule : BaseRfidReaderInExtensionRackSelectedRule
    {
        protected BaseRfidReaderInWrongSlotRule()
        {
            RuleType = "Error";
        }

        protected override void DoPostWorkStep(ISolutionGraph deviceGraph, Device device) { }

        protected override void DoWorkOnSlot(ISolutionGraph solutionGraph, Device device, Rack rack,
            IOrderedEnumerable<Slot> slots, Slot affectedSlot)
        {
            var module = GetAccessoryInSlot(solutionGraph, affectedSlot);
            // Empty slots and modules outside the Reader group raise nothing.
            if (null == module)
            {
                return;
            }

            if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "Reader"))
                return;

            ConstraintViolations.Add(new RuleConstraintViolation(module, this));
        }

        protected override IEnumerable<Slot> GetAffectedSlots(IOrderedEnumerable<Slot> slots)
        {
            var slotList = slots.ToList();
            var readerSlots = GetRfidReaderSlots(slotList);
            return slotList.Except(readerSlots);
        }
    }
}
