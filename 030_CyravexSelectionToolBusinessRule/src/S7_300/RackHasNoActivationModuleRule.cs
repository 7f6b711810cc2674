using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: RackHasNoActivationModuleRule
    /// </summary>
    [Description("Checks if there is no or too little activation module plugged in")]
    public class RackHasNoActivationModuleRule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public RackHasNoActivationModuleRule()
        {
            RuleType = "Warning";
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // get all unplugged racks
            var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

            // only checked if there is more than one rack
            if (racks.Count() > 1)
            {
                // go through all racks
                foreach (var rack in racks)
                {
                    bool activationModulFound = false;
                    // go through all slots of the rack
                    foreach (var slot in rack.GetSlots(deviceGraph))
                    {
                        // get plugged module in slot
                        var module = slot.PluggedModule(deviceGraph);

                        // check the module
                        if (null != module)
                        {
                            // The flag is overwritten for every plugged module, so it only holds a
                            // match because of the break just after it.
                            activationModulFound = ProductService.IsMemberOfArticleGroup(module.Mlfb, "ActivationModule");
                        }

                        if (activationModulFound)
                        {
                            break;
                        }
                    }

                    // if there is no activation modul, generate Violation
                    if (!activationModulFound)
                    {
                        ConstraintViolations.Add(new RuleConstraintViolation
                        {
                            Object = device,
                            Rule = this
                        });

                        // One rack without an activation module is enough; the loop stops so the
                        // device gets a single warning.
                        break;
                    }
                }
            }
        }

        /// <inheritdoc/>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            if (!IterateDevices(d => "S7_300" == d.DeviceTypeId))
            {
                return false;
            }

            return true;
        }
    }
}
