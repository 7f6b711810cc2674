/*
 * For an ET200_PRO device with a "DisconnectionModule" module plugged in a rack, looks at the
 * slots left of that module's slot position in the device's first unplugged rack. It warns unless
 * one of those slots holds a module of the "Fswitch" or "RepairSwitchSaftyLocal" article group.
 * Only the first disconnection module returned is checked, and the warning leaves the device and
 * its graph in place.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// Warns if the ET200Pro solution has at lest one disconnect module (single disconnect/group disconnect) and if there is no FSwitch Module in the device on a slot left to the disconnect module.
    /// </summary>
    public class NoSlrOrFSwitchLeftFromAsmRule : BaseDeviceRuleEt200Pro
    {
        /// <inheritdoc />
        public NoSlrOrFSwitchLeftFromAsmRule()
        {
            RuleType = "Warning";
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            Device device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var plugModules = device.GetPluggedModulesInRacksByArticleGroup("DisconnectionModule", deviceGraph,
                                                                            ProductService);

            // Without a disconnection module there is nothing to compare against.
            if (null == plugModules || !plugModules.Any())
            {
                return;
            }

            // Only this first module's slot position is used, so further disconnection modules are
            // not compared.
            var plugged = plugModules.FirstOrDefault();
            var disconnectionModuleSlot = plugged.GetSlotIncoming(deviceGraph);
            if (null == disconnectionModuleSlot)
            {
                // A plugged module without an incoming slot aborts the rule with a RuleException
                // instead of being skipped.
                throw new RuleException(this, "a plugged module has no suitable slot.");
            }

            // The slots come from the first rack GetArticlesUnplugged returns. Only slot positions
            // are compared, so this rack is not matched against the disconnection module's own
            // rack. With no such rack, the check ends without a warning.
            var firstUnpluggedRack = device.GetArticlesUnplugged<Rack>(deviceGraph).FirstOrDefault();
            if (null == firstUnpluggedRack)
            {
                return;
            }

            // Strict less-than excludes the disconnection slot itself. A disconnection module at
            // position 0 leaves no slots, so no warning is raised.
            var leftSlots  = firstUnpluggedRack.GetSlots(deviceGraph).Where(slot => slot.SlotPositionInRack < disconnectionModuleSlot.SlotPositionInRack);


            if (!leftSlots.Any())
            {
                return;
            }

            bool fSwitchIsLeft = false;
            // The search stops at the first Fswitch or RepairSwitchSaftyLocal module. Example:
            // disconnection module at position 4 and Fswitch at position 2 means no warning.
            foreach (var slot in leftSlots)
            {
                var module = slot.PluggedModule(deviceGraph);
                if (null != module)
                {
                    if (ProductService.IsMemberOfArticleGroup(module.Mlfb, "Fswitch")
                        || ProductService.IsMemberOfArticleGroup(module.Mlfb, "RepairSwitchSaftyLocal"))
                    {
                        fSwitchIsLeft = true;
                        break;
                    }
                }
            }
           
            if (!fSwitchIsLeft)
            {
                ConstraintViolations.Add(new RuleConstraintViolation {Object = device, Rule = this});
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
