/*
 * Base for the rules that count fail-safe ASi modules behind an ASi master in an ET200_SP rack.
 * OnDeviceSelected records each device graph as a When result. Then starts at the
 * lowest-positioned ASi master and follows successor slots, counting safety modules and resetting
 * to zero at each further master. Subclasses decide through IsConstraintViolation which count is
 * reported.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;


namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public abstract class BaseFcmAsiMasterRule : BaseDeviceRuleEt200Sp
    {
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        public override void Then()
        {
            foreach (ISolutionGraph deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                Device device = GetDevice(deviceGraph);
                List<Module> modulesPluggedInRack = device.GetArticlesAllPluggedInRacks<Module>(deviceGraph).ToList();
                // Sorting by SlotPositionInRack before FirstOrDefault picks the master at the
                // lowest position; a device without any master is skipped.
                Module firstAsiMaster = modulesPluggedInRack
                    .OrderBy(module => module.GetSlotIncoming(SolutionGraph).SlotPositionInRack)
                    .FirstOrDefault(IsAsiMaster);

                if (null == firstAsiMaster)
                {
                    continue;
                }

                Slot slot = firstAsiMaster.GetSlotIncoming(SolutionGraph);
                int safetyCounter = 0;
                // The walk ends when GetSuccessorSlot yields null or at the first violation, so a
                // device gets at most one finding. Example: the slots master, safety, safety,
                // master, safety give counts 0, 1, 2, 0, 1. A check for exactly two therefore
                // fires on the third slot, while a check for more than two never fires.
                while (null != slot)
                {
                    safetyCounter = IncrementOrResetSafetyCounter(slot, safetyCounter);
                    if (IsConstraintViolation(safetyCounter))
                    {
                        CreateConstraintViolation(device);
                        break;
                    }

                    slot = slot.GetSuccessorSlot(SolutionGraph);
                }
            }
        }

        private int IncrementOrResetSafetyCounter(Slot currentSlot, int safetyCounter)
        {
            var module = currentSlot.PluggedModule(SolutionGraph);
            // Empty slots and other modules leave the count unchanged, so safety modules with
            // unrelated modules between them still add up.
            if ((null != module) && IsAsiMaster(module))
            {
                safetyCounter = 0;
            }
            else if ((null != module) && IsAsiSafety(module))
            {
                safetyCounter++;
            }
            return safetyCounter;
        }

        private void CreateConstraintViolation(Device device)
        {
            RuleConstraintViolation rcv = new RuleConstraintViolation {Object = device, Rule = this};
            ConstraintViolations.Add(rcv);
        }

        private bool IsAsiMaster(Article module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "AsiMaster");
        }

        private bool IsAsiSafety(Article module)
        {
            // Safety modules are recognised by this single order number, not by an article group.
            return module.Mlfb == "3RK7136-6SC00-0BC1";
        }

        protected abstract bool IsConstraintViolation(int safetyCounter);
    }
}
