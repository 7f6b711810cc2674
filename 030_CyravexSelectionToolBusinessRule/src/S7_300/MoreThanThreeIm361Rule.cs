/*
 * Reports an error on an S7_300 device when more than three of the modules plugged in its racks
 * belong to the Im361 article group, then retracts both the device and its solution graph.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Attributes;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300
{
    /// <summary>
    /// Business: MoreThanThreeIm361Rule
    /// </summary>
    [Description("Checks if more than three modules from the Im361 group type are plugged in.")]
    public class MoreThanThreeIm361Rule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public MoreThanThreeIm361Rule()
        {
            RuleType = "Error";
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // get all modules plugged in racks
            var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

            // check if there are more than 3 modules from the type Im361
            if (modules.Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Im361")) > 3)
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
                // Both the device and the graph are retracted, whereas ModuleInWrongSlotRule
                // retracts only the device.
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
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
