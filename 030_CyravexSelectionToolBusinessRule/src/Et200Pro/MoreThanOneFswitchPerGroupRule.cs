/*
 * For each ET200_PRO device, counts the modules of the "Fswitch" article group inside every
 * disconnecting group. If any group holds more than one Fswitch, it adds a single error violation
 * for the device and retracts the device and its graph. Groups with zero or one Fswitch pass.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// This rule checks that every disconnecting group of the device (solution graph) that has at lest one fswitch module plugged in has only on plugged fswitch module inside this group.
    /// </summary>
    public class MoreThanOneFswitchPerGroupRule : BaseDeviceRuleEt200Pro
    {
        /// <inheritdoc />
        public MoreThanOneFswitchPerGroupRule()
        {
            RuleType = "Error";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // The null-conditional keeps a null result from GetDisconnectionGroups from throwing,
            // and the check below then returns.
            var disconnectionGroups = CalculationServiceEt200Pro.GetDisconnectionGroups(device, deviceGraph, ProductService)?.ToList();

            if (null == disconnectionGroups || !disconnectionGroups.Any())
            {
                return;
            }

            // Any stops at the first group whose Fswitch count exceeds one. Example: groups
            // holding 1, 0 and 2 Fswitches give true at the third group.
            bool hasDisconnectCollisions = disconnectionGroups.Select(disconnectingGroup => disconnectingGroup.Modules.Where(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Fswitch")))
                                                              .Any(fSwitchModules => fSwitchModules.Count() > 1);

            if (hasDisconnectCollisions)
            {
                // One violation covers the device no matter how many groups collide.
                ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
