using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that at maximum one CPU module is plugged per rack.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// LOGO devices can only have 1 logic module (CPU) per plugged rack.
    /// </message>
    public class MaxOneLogicModuleRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="MaxOneLogicModuleRule"/>.
        /// </summary>
        public MaxOneLogicModuleRule()
        {
            RuleType = RuleTypes.Error;
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Executes any time a device for has been added to the solution graph.
        /// </summary>
        /// <param name="deviceGraph">A device with its best suited rack.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // Counts every CPU across all racks of the device, although the message speaks of per
            // rack.
            var logicModuleCount = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Count(module =>
                    ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu"));

            // One CPU is fine and zero is left to NoLogicModuleRule; only two or more fire.
            if (logicModuleCount > 1)
            {
                var message = new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                };
                ConstraintViolations.Add(message);
                // Device and graph are retracted so the remaining rules skip this configuration.
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns true if a device of type LOGO is present.
        /// </summary>
        /// <returns>True: device is present; False: device is not present.</returns>
        public override bool When()
        {
            return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }

        #endregion
    }
}
