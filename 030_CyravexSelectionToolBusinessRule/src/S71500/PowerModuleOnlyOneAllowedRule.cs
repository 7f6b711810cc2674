/*
 * Reports an Error when an S7_1500 device has more than one module from the "Powermodule" article
 * group plugged across its racks. OnDeviceSelected gets the count from
 * GetPowerModulesInDeviceCount and, if needed, hands off to AddConstraintViolation. That method
 * records the violation and then retracts both the device and its graph from the fact locator.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class PowerModuleOnlyOneAllowedRule : BaseDeviceRuleS71500
    {
        #region Public Constructors

        public PowerModuleOnlyOneAllowedRule()
        {
            this.RuleType = "Error";
        }

        #endregion Public Constructors

        #region Protected Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            var powerModulesCount = this.GetPowerModulesInDeviceCount(deviceGraph, device);
            // Zero or one power module passes; a count of 2 gives 2 > 1 and raises the error.
            if (powerModulesCount > 1)
                this.AddConstraintViolation(deviceGraph, device);
        }

        private void AddConstraintViolation(ISolutionGraph deviceGraph, Device device)
        {
            this.ConstraintViolations.Add(new Rule.RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });

            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

        private int GetPowerModulesInDeviceCount(ISolutionGraph deviceGraph, Device device)
        {
            // Only modules plugged in the device's racks, as seen in the device graph, are
            // counted.
            return device.GetArticlesPluggedInRacks<Module>(deviceGraph).Count(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Powermodule"));
        }

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #endregion Protected Methods
    }
}
