using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that no modules are plugged into the wrong slot.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// A module of a LOGO device was plugged into the wrong slot.
    /// </message>
    public class ModuleInWrongSlotRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// A slot with this exact name is reserved for power supplies, and every other module must
        /// stay out of it.
        /// </summary>
        private const string PowerSupplySlotName = "PS";

        /// <summary>
        /// Creates an instance of <see cref="ModuleInWrongSlotRule"/>.
        /// </summary>
        public ModuleInWrongSlotRule()
        {
            RuleType = RuleTypes.Error;
        }
        #endregion
        /// <summary>
        /// Returns true if a LOGO device is present.
        /// </summary>
        /// <returns>True: device is present; False: device is not present.</returns>
        public override bool When()
        {
            if (!base.When())
                return false;

            // Same trigger as the other rules: any device with type id "LOGO8".
            return IterateDevices(d => d.DeviceTypeId == "LOGO8");
        }

        #region Protected methods

        /// <summary>
        /// Executes any time a device for has been added to the solution graph.
        /// </summary>
        /// <param name="deviceGraph">A device with its best suited rack.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (device == null)
            {
                return;
            }

            // Stops at the first wrongly placed module, so at most one violation is raised per
            // device.
            foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
            {
                if (!HasModuleRightSlotPosition(module, out var moduleSlot, deviceGraph))
                {
                    AddConstraintViolation(device, moduleSlot);
                    return;
                }
            }
        }

        /// <summary>
        /// Checks is a specified module is plugged to the right slot.
        /// </summary>
        /// <param name="module">the module to check for.</param>
        /// <param name="moduleSlot">
        ///     the slot to the module is currently plugged to or null if the slot could
        ///     not be determined
        /// </param>
        /// <param name="deviceGraph">The device graph which contains the device to which the module was plugged.</param>
        /// <returns>True if the module is plugged to the right slot; False if vice versa.</returns>
        private bool HasModuleRightSlotPosition(Module module, out Slot moduleSlot, ISolutionGraph deviceGraph)
        {
            var moduleArticleGroups = ProductService.GetArticleGroupNames(module.Mlfb);
            // The slot is looked up through the incoming graph edge, and IsPluggedToValidSlot
            // reads its Name.
            moduleSlot = module.GetSlotIncoming(deviceGraph);
            return IsPluggedToValidSlot(moduleSlot, moduleArticleGroups);
        }

        private static bool IsPluggedToValidSlot(Slot moduleSlot, IEnumerable<string> moduleArticleGroups)
        {
            // The test is two-sided: a power supply must sit in "PS", and a non-power supply must
            // not. All other slots are treated alike.
            var moduleIsPowerSupply = moduleArticleGroups.Contains("PowerSupply");
            var moduleIsOnPowerSupplySlot = moduleSlot.Name == PowerSupplySlotName;

            // Example: a power supply in "PS" gives true; a digital module in "PS" gives false; a
            // power supply in any other slot gives false.
            return moduleIsPowerSupply ? moduleIsOnPowerSupplySlot : !moduleIsOnPowerSupplySlot;
        }

        /// <summary>
        /// Adds a <see cref="RuleConstraintViolation"/> to the base collection and replaces the device.
        /// </summary>
        /// <param name="device">
        ///     the device which contains the module plugged into the wrong slot; will be moved into the rule
        ///     constraint violation.
        /// </param>
        /// <param name="wrongSlot">
        ///     the slot holding the wrongly plugged module or if the slot could not be identified (null) any
        ///     controller.
        /// </param>
        private void AddConstraintViolation(Device device, Slot wrongSlot)
        {
            // Note: don't change that order, because the notifications already connected with the 
            //       the rule templates in the module rules repository. Since when reordering, the context messages with the 
            //       placeholders will be mixed up. Because, that connection is based on the order of the objects in the 
            //       messages within the message array.
            // {0}: context: a message with {0} = controller slot name
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { wrongSlot.Name }
            });

            // to be safe we just remove the device here  
            FactLocator.Retract(device);
        }
        #endregion
    }
}
