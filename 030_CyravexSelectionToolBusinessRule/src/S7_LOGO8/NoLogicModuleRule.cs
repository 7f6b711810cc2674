using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that a CPU module is plugged.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// LOGO devices should have a CPU module plugged.
    /// Else modules can't communicate with each other.
    /// </message>
    public class NoLogicModuleRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="NoLogicModuleRule"/>.
        /// </summary>
        public NoLogicModuleRule()
        {
            // Only a Warning and nothing is retracted, so the limit rules still run; they skip
            // their own checks while no CPU is plugged.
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
            var device =GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            var logicModules = device.GetPluggedModulesInRacksByArticleGroup("Cpu",
                deviceGraph, ProductService);

            // Guards against a null result as well as an empty one, so either counts as a missing
            // logic module.
            if (logicModules is null || !logicModules.Any())
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this
                });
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
