using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that the amount of used digital outputs doesn't exceed the available amount 
    /// of an LOGO8 device.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// Maximum amount of digital outputs is exceeded. 
    /// </message>
    /// <solution target="context" xml:lang="en">
    /// Reduce amount of plugged digital outputs.
    /// </solution>
    public class MaxDigitalOutputCountExceededRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="MaxDigitalOutputCountExceededRule"/>.
        /// </summary>
        public MaxDigitalOutputCountExceededRule()
        {
            // Only a Warning, so unlike the input and analog checks nothing is retracted below.
            RuleType = RuleTypes.Warning;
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

            var digitalOutputInUse = CalculationService.CalculateValueWithUnit("Limits.DigitalOutput", device, deviceGraph);

            var digitalOutput = CalculationService.CalculateValueWithUnit("Limits.MaxDigitalOutput", device, deviceGraph);

            // Written as max < used, which is the same strict test as the other limit rules: equal
            // counts pass.
            if (digitalOutput < digitalOutputInUse)
            {
                // Note: don't change that order or modify the messages, because the notifications already connected with the 
                //       the rule templates in the module rules repository. Since when reordering, the context messages with the 
                //       placeholders will be mixed up. Because, that connection is based on the order of the objects in the 
                //       messages within the message array.
                // {0} to {2}: context, solution message with {0} = max digital output; {1} = digital output in use
                var message = new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { digitalOutput.AsInt(), digitalOutputInUse.AsInt() }
                };
                // No retraction here, so other rules keep evaluating the device after this
                // warning.
                ConstraintViolations.Add(message);
            }
        }

        #endregion

        /// <summary>
        /// Returns true if a device of type LOGO is present.
        /// </summary>
        /// <returns>True: device is present; False: device is not present.</returns>
        public override bool When()
        {
            return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }
    }
}
