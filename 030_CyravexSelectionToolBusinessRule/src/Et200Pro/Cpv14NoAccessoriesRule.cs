/*
 * Adds an info-level constraint violation to an ET200_PRO device when at least one module of
 * article group "ValveTerminalCpv14" is plugged in its racks. When() first requires the base check
 * to pass and then filters devices by DeviceTypeId; OnDeviceSelected resolves the device from the
 * graph and reports it at most once.
 */
namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    using System.Linq;

    using Cyravex.Business.Rules;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;

    /// <preliminary>True</preliminary>
    public class Cpv14NoAccessoriesRule : BaseDeviceRuleEt200Pro, IAcknowledgeableRule
    {
        #region C'tor/d'tor

        public Cpv14NoAccessoriesRule()
        {
            this.RuleType = "Info";
        }

        #endregion

        #region Protected Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // A null result is treated like an empty one: nothing is reported.
            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "ValveTerminalCpv14", deviceGraph, this.ProductService);

            if (modules == null)
            {
                return;
            }
            if (modules.Any())
            {
                // One violation per device however many modules match; the device and graph facts
                // stay asserted.
                this.ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        #endregion

        #region Public Methods and Operators

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => ("ET200_PRO" == d.DeviceTypeId));
        }

        #endregion
    }
}
