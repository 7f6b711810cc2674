using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8
{
    /// <summary>
    /// Checks that there are maximum two 230RC modules plugged.
    /// </summary>
    /// <contentType>description</contentType>
    /// <message target="context" xml:lang="en">
    /// Maximum of two 230RC modules p. r..
    /// </message>
    public class MaxTwoDigitalModulesWith230RCRule : BaseDeviceRuleS7Logo8
    {
        #region Constructors

        /// <summary>
        /// Creates an instance of <see cref="MaxTwoDigitalModulesWith230RCRule"/>.
        /// </summary>
        public MaxTwoDigitalModulesWith230RCRule()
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
            if (null == device)
            {
                return;
            }
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();
            if (null == rack)
            {
                return;
            }

            // Materialised once because it is scanned up to three times below.
            var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph).ToList();

            // The limit applies only if one of these two articles is plugged; otherwise any number
            // is accepted.
            if (modules.Any(module =>
                module.Mlfb == "6ED1052-1FB00-0BA6" ||
                module.Mlfb == "6ED1052-2FB00-0BA6"))
            {
                // Three or more fire, and two are still allowed.
                if (modules.Count(module => module.Mlfb == "6ED1055-1FB10-0BA0") > 2)
                {
                    // The first matching module in enumeration order is reported, not the third
                    // one.
                    ConstraintViolations.Add(new RuleConstraintViolation()
                    {
                        Parent = device,
                        Object = modules.First(module => module.Mlfb == "6ED1055-1FB10-0BA0"),
                        Rule = this
                    });
                    FactLocator.Retract(device);
                    FactLocator.Retract(deviceGraph);
                }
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
