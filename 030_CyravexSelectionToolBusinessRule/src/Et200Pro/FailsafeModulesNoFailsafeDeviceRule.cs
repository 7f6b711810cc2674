// ReSharper disable UnusedMember.Global
namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    using System.Linq;

    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Rule;

    /// <preliminary>True</preliminary>
    public class FailsafeModulesNoFailsafeDeviceRule : BaseDeviceRuleEt200Pro
    {
        #region C'tor/d'tor

        public FailsafeModulesNoFailsafeDeviceRule()
        {
            this.RuleType = "Error";
        }

        #endregion

        #region Methods

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }

            // Only a device whose "Failsafe" value is falsy goes on; a device marked failsafe is
            // left alone.
            if (!device["Failsafe"].IsFalsy())
            {
                return;
            }

            // Modules carrying the "IsFailsafe" article property, minus those also in group
            // "Standard" or "Interfacemodule". The query is deferred and runs on Any below.
            var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleProperty(
                device,
                "IsFailsafe",
                deviceGraph,
                this.ProductService).Where(
                module => !this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Standard")
                          && !this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"));

            if (!modules.Any())
            {
                return;
            }

            // One violation per device no matter how many modules qualify; retraction keeps the
            // device and graph out of later matching.
            this.ConstraintViolations.Add(new RuleConstraintViolation(device, this));
            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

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
