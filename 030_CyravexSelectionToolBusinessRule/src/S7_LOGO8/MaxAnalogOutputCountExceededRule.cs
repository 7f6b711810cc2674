using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that the amount of used analog outputs doesn't exceed the available amount 
    /// of an LOGO8 device.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// Maximum amount of analog outputs is exceeded.
    /// </message>
    /// <solution target="context" xml:lang="en">
    /// Reduce amount of plugged analog outputs.
    /// </solution>
    /// <contentType>description</contentType>
    public class MaxAnalogOutputCountExceededRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="MaxAnalogOutputCountExceededRule"/>.
        /// </summary>
        public MaxAnalogOutputCountExceededRule()
        {
            // Rated Error, unlike the digital output check which is only a Warning.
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
            // No null check here, unlike the slot rules; GetDevice is expected to return a device
            // for this graph.
            var device = GetDevice(deviceGraph);

            // Any plugged module in the "Cpu" article group counts; several CPUs are left to
            // MaxOneLogicModuleRule.
            var hasCpuPlugged = device.GetArticlesPluggedInRacks<Module>(deviceGraph)
                .Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Cpu"));

            if (!hasCpuPlugged)
            { // don't fire, if no processing unit is plugged, cause then all modules will have to incorrect values as well 
                // which would only create unnecessary rule violations
                return;
            }

            // Both values come from named calculation formulas, so the comparison is only as
            // meaningful as those formulas for this device and graph.
            var analogOutputInUse = CalculationService.CalculateValueWithUnit("Limits.AnalogOutput", device, deviceGraph);
            var analogOutput = CalculationService.CalculateValueWithUnit("Limits.MaxAnalogOutput", device, deviceGraph);

            // Strictly greater: using exactly the maximum, for example 2 of 2 outputs, is allowed.
            if (analogOutputInUse > analogOutput)
            {
                // Note: don't change that order or modify the messages, because the notifications already connected with the 
                //       the rule templates in the module rules repository. Since when reordering, the context messages with the 
                //       placeholders will be mixed up. Because, that connection is based on the order of the objects in the 
                //       messages within the message array.
                // {0} to {2}: context, solution message with {0} = max analog output; {1} = analog output in use
                var message = new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { analogOutput.AsInt(), analogOutputInUse.AsInt() }
                };
                // After recording the violation, the device and its graph are retracted so later
                // rules stop evaluating this configuration.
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
            // Fires only when the base condition holds and at least one device has type id
            // "LOGO8".
            return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
        }
    }
}
