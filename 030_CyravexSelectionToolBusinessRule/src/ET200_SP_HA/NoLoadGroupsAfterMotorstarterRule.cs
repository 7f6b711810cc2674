/*
 * Reports an error when a module outside the MotorStarter group sits after a motor starter on an
 * ET200_SP_HA rack and has accessories that mark a new infeed. For each unplugged rack of the
 * device, the slots are ordered by position and the motor-starter slots are picked. Each picked
 * slot is then checked for such later modules. One violation is added per offending motor-starter
 * slot, naming that slot.
 */
using System;
using Cyravex.Business.SelectionTool.Model;
using System.Linq;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class NoLoadGroupsAfterMotorstarterRule : PureBaseDeviceRule
    {
        public NoLoadGroupsAfterMotorstarterRule()
        {
            RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(Device device)
        {
            foreach (var rack in device.GetArticlesUnplugged<Rack>(SolutionGraph))
            {
                var slots = rack.GetAllSlots(SolutionGraph)
                    .OrderBy(slot => slot.SlotPositionInRack).ToList();
                
                // SkipWhile drops only leading motor-starter slots whose successor is also a motor
                // starter. For example, motor starters in slots 1, 2 and 3 followed by another
                // module in 4 leave just slot 3. Once skipping stops, later motor-starter slots
                // stay in whatever their successor is.
                var motorstarterSlots = slots.Where(HasMotorstarterModule)
                    .SkipWhile(SuccessorIsMotorstarter).ToList();
                
                // Racks without motor starters are skipped; later racks are still checked.
                if (!motorstarterSlots.Any()) continue;
                
                foreach (var msSlot in motorstarterSlots.Where(msSlot => HasSubSequentLoadGroups(msSlot, slots)))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        InvolvedObjects = [msSlot.Name],
                        Rule = this
                    });
                }
            }
        }

        private bool HasSubSequentLoadGroups(Slot msSlot, IEnumerable<Slot> slots)
        {
            // Only slots after the motor starter are tested, and only when they hold a module
            // outside the MotorStarter group; empty slots drop out.
            return slots.Where(slot => slot.SlotPositionInRack > msSlot.SlotPositionInRack)
                .Select(affectedSlot => affectedSlot.PluggedModule(SolutionGraph))
                .Where(mod => mod != null && !ProductService.IsMemberOfArticleGroup(mod.Mlfb, "MotorStarter"))
                .Any(IsNewInfeed);
        }

        private bool SuccessorIsMotorstarter(Slot slot)
        {
            var successor = slot.GetSuccessorSlot(SolutionGraph)?.PluggedModule(SolutionGraph);
            if (successor == null || !ProductService.IsMemberOfArticleGroup(successor.Mlfb, "MotorStarter"))
            {
                return false;
            }
            return true;
        }

        private bool IsNewInfeed(Module module)
        {
            var accessories = module.GetAccessories(SolutionGraph);
            // An accessory marks an infeed if it is in the Infeed group or its Einspeisung
            // property reads Mit; a null accessory list means no infeed.
            return accessories != null && accessories.Any(accessory =>
                ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "Infeed")
                    ||
                    ProductService
                        .GetArticlePropertyValue(accessory.Mlfb, "Einspeisung")
                        .AsString() == "Mit");
        }

        private bool HasMotorstarterModule(Slot slot)
        {
            return slot.PluggedModule(SolutionGraph) != null &&
                   ProductService.IsMemberOfArticleGroup(
                       slot.PluggedModule(SolutionGraph)?.Mlfb, "MotorStarter");
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        }
    }
}
