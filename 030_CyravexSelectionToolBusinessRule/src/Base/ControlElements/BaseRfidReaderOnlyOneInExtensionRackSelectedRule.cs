/*
 * Reports an error on the device when a Reader module is found in the reader slots of a rack whose
 * Mlfb was already recorded for that device. A second reader in one rack's reader slots is
 * therefore flagged. The set of Mlfbs is cleared in DoPostWorkStep, so it covers one device at a
 * time.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    public abstract class BaseRfidReaderOnlyOneInExtensionRackSelectedRule : BaseRfidReaderInExtensionRackSelectedRule
    {
        private readonly HashSet<string?> _rackMlfbs = new();

        protected override void DoPostWorkStep(ISolutionGraph deviceGraph, Device device)
        {
            _rackMlfbs.Clear();
        }

        protected override void DoWorkOnSlot(ISolutionGraph solutionGraph, Device device, Rack rack,
            IOrderedEnumerable<Slot> slots, Slot affectedSlot)
        {
            var module = GetAccessoryInSlot(solutionGraph, affectedSlot);
            if (null == module)
            {
                return;
            }

            if (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "Reader"))
                return;


            // The set is keyed by Mlfb, so two racks with the same Mlfb share one entry; a null
            // Mlfb is also a valid key.
            if (_rackMlfbs.Contains(rack.Mlfb))
            {
                ConstraintViolations.Add(new RuleConstraintViolation(device, this));
                return;
            }

            _rackMlfbs.Add(rack.Mlfb);
        }

        protected override IEnumerable<Slot> GetAffectedSlots(IOrderedEnumerable<Slot> slots)
        {
            return GetRfidReaderSlots(slots.ToList());
        }
    }
}
