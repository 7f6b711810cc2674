/*
 * Raises warnings, per motor-starter load group of an ET200_SP device, for each power-module
 * violation that PowerModuleMotorStarterBaseUnitHelper reports. Each violation carries the slot as
 * its object, the device as its parent and the module as the involved object. Then() records a
 * passed fact for this rule. Correct() takes such a slot violation, shifts the slots from that
 * rack position when CanMoveSlots allows it, and plugs a failsafe power module with its accessory
 * into the first shifted slot.
 */
using System;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Facts;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    ///     This rule checks if there is a failsafe power module in front of the motorstarter base unit.
    /// </summary>
    [SlotDependency]
    public class FailsafeMotorstarterFailsafePowerModuleRule
        : BaseMotorStarterRuleEt200Sp, IRuleConstraintViolationCorrection, IAcknowledgeableRule
    {
        public FailsafeMotorstarterFailsafePowerModuleRule()
        {
            RuleType = "Warning";
        }

        /// <summary>
        /// A new helper is built on every access. Only ProductService is passed to it.
        /// </summary>
        private PowerModuleMotorStarterBaseUnitHelper BaseUnitHelper => new(ProductService);

        /// <summary>
        /// Creates the module and accessory from fixed article numbers. The module is plugged into
        /// the slot first, then the accessory is attached to it in the same graph.
        /// </summary>
        private static void AddFailsafePowerModule(ISolutionGraph solutionGraph, Slot slot)
        {
            var module = SolutionFactory.CreateModule("6ES7136-6PA00-0BC0");
            var accessory = SolutionFactory.CreateAccessory("6ES7193-6BP20-0DC0");
            slot.Add(module, solutionGraph);
            solutionGraph.AddAccessory(module, accessory);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
                return;
            // First throws if no load-groups fact exists for this device, so that fact must
            // already be inserted when the rule runs.
            foreach (var drive in FactLocator.Resolve<ILoadGroupsEt200SpFact>(this)
                         .First(fac => fac.Device == device).LoadGroupsMotorStarter.ToList())
            {
                var modules = drive.Modules.ToList();
                foreach (var baseUnitInfeedViolation in BaseUnitHelper.GetPowerModuleViolations(deviceGraph, modules,
                             device, drive))
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Parent = baseUnitInfeedViolation.Device,
                        Object = baseUnitInfeedViolation.Slot,
                        Rule = this,
                        InvolvedObjects = new object[] {baseUnitInfeedViolation.Module}
                    });
            }
        }

        public override void Then()
        {
            base.Then();
            // Other rules can resolve this passed fact, the same way FirstBaseUnitWithInfeedRule
            // resolves the one for OneBaseUnitPerModuleRule.
            FactLocator.Insert(new RulePassedFact<FailsafeMotorstarterFailsafePowerModuleRule>(), this);
        }

        public override bool When()
        {
            return base.When() && IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        public bool Correct(RuleConstraintViolation violation)
        {
            // Throws when the violation is null, when its object is not a Slot, or when that
            // slot's Source is not a Rack. Only the slot-based violations produced above can be
            // corrected.
            if (violation == null) throw new Exception("violation is null");

            if (!(violation.Object is Slot slot)) throw new Exception("object in the violation is not from the type of slot.");

            // Works on the global solution graph from the fact locator, not on a per-device graph.
            var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
            if (!(slot.Source is Rack rack)) throw new Exception("The rack is null.");
            var slotPosition = slot.SlotPositionInRack;
            // Returning false leaves the graph unchanged when the slots cannot be shifted.
            if (!CanMoveSlots(solutionGraph, rack, slotPosition)) return false;
            // Materialised once so that the move and the later insert use the same slot list.
            var slotsToMove = GetSlotsToMove(solutionGraph, rack, slotPosition).ToList();

            MoveModules(solutionGraph, slotsToMove);
            AddFailsafePowerModule(solutionGraph, slotsToMove.First());

            return true;
        }
    }
}
