/*
 * Raises an Error on an ET200_SP device when any plugged DpMasterInterface module does not sit at
 * slot position 2 in its rack. Each module's slot is read from its incoming slot in the device
 * graph. On failure, the first DP master found is reported, which is not necessarily the misplaced
 * one, and the device and graph are retracted.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// Class that represents the rule "DpMaster must be placed in slot 2" with rule type "Error" for DpMaster.
    /// </summary>
    [SlotDependency]
    public class DpMasterOnlyAfterImSlotRule : BaseDeviceRuleEt200Sp
    {
        public DpMasterOnlyAfterImSlotRule()
        {
            this.RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            var pluggedDpMaster = device.GetArticlesPluggedInRacks<Module>(deviceGraph).
                Where(module => this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "DpMasterInterface")).ToList();

            // All returns true for an empty list, so a device with no DP master never violates
            // this rule.
            if (pluggedDpMaster.All(dpMaster => IsPlacedInCorrectSlot(deviceGraph, dpMaster)))
            {
                return;
            }

            var violation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { pluggedDpMaster.First() }
            };
            this.ConstraintViolations.Add(violation);
            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

        private static bool IsPlacedInCorrectSlot(ISolutionGraph deviceGraph, Module dpMaster)
        {
            // The slot position is compared with the literal 2, so a module at position 1 or 3
            // fails.
            return dpMaster.GetSlotIncoming(deviceGraph).SlotPositionInRack == 2;
        }

        /// <inheritdoc />
        public override bool When()
        {
            return base.When() && this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
