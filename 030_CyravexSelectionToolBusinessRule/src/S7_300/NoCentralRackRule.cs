/*
 * Warns when an S7_300 device has no rack of type Central among the racks returned by
 * GetArticlesUnplugged. Unlike the error rules beside it, it retracts nothing.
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
    /// Business: NoCentralRackRule
    /// </summary>
    [Description("Checks if a central rack is plugged into the device.")]
    public class NoCentralRackRule : BaseDeviceRuleS7300
    {
        /// <summary>
        /// Defines the type of rule
        /// </summary>
        public NoCentralRackRule()
        {
            RuleType = "Warning";
        }

        /// <inheritdoc/>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);

            // get all unplugged racks
            var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph);

            // The comparison is an exact, case-sensitive string match. A device with no racks at
            // all also gets the warning, because the count is then zero.
            if (unpluggedRacks.Count(ra => ra.RackType == "Central") >= 1)
            {
                return;
            }

            // At most one violation is added per device, however many racks it has.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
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
