using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that the amount of used digital inputs doesn't exceed the available amount 
    /// of an LOGO8 device.
    /// </summary>
    /// <contentType>rulesocument</contentType>
    /// <message target="context" xml:lang="en">
    /// Maximum amount of digital inputs is exceeded. 
    /// </message>
    /// <solution target="context" xml:lang="en">
    /// Reduce amount of plugged digital inputs.
    /// </solution>
    public class MaxDigitalInputCountExceededRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="MaxDigitalInputCountExceededRule"/>.
        /// </summary>
        public MaxDigitalInputCountExceededRule()
        {
            // Rated Error, so exceeding the inputs blocks the configuration rather than just
            // warning.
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

            var hasCpuPlugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu"));

            if (!hasCpuPlugged)
            { // don't fire, if no processing unit is plugged, cause then all modules will have to incorrect values as well 
                // which would only create unnecessary rule violations
                return;
            }

            // In-use and maximum counts are computed by separate formulas over the same device and
            // graph.
            var digitalInputInUse = CalculationService.CalculateValueWithUnit("Limits.DigitalInput", device, deviceGraph);

            var digitalInput = CalculationService.CalculateValueWithUnit("Limits.MaxDigitalInput", device, deviceGraph);

            // Strictly greater: for example 8 used of 8 available passes, 9 of 8 fires.
            if (digitalInputInUse > digitalInput)
            {
                // Note: don't change that order or modify the messages, because the notifications already connected with the 
                //       the rule templates in the module rules repository. Since when reordering, the context messages with the 
                //       placeholders will be mixed up. Because, that connection is based on the order of the objects in the 
                //       messages within the message array.
                // {0} to {2}: context, solution message with {0} = max digital input; {1} = digital input in use
                var message = new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { digitalInput.AsInt(), digitalInputInUse.AsInt() }
                };
                // Device and graph are retracted so other rules no longer run on this invalid
                // configuration.
                ConstraintViolations.Add(message);
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
            }
        }

        #endregion

        /// <summary>
        /// Returns true if a device of type LOGO is present.
        /// </summary>
        /// <returns>True: device is present; False: device is not present.</returns>
        public override bool When()
        {
            // Active only while a device with type id "LOGO8" is present.
            return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }
    }
}
