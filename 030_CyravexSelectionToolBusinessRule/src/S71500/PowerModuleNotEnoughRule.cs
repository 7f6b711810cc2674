/*
 * Warns when the summed current consumption of an S7_1500 device exceeds what its power module can
 * supply. OnDeviceSelected finds the first module that S71500Helper classifies as a power module.
 * It asks the calculation service for "Limits.LimitsSumCurrentConsumption" on the device graph and
 * reads the module's "MaxSumCurrent" article property. A missing device, module or value ends the
 * check quietly. A violation carries the consumption as a display value.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Shared.Units;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model.Extensions;

    public class PowerModuleNotEnoughRule : BaseDeviceRuleS71500
    {
        #region Public Constructors

        public PowerModuleNotEnoughRule()
        {
            this.RuleType = "Warning";
        }

        #endregion Public Constructors

        #region Private Methods
        private Article GetPluggedPowerModule(Device device)
        {
            // Searches this.SolutionGraph rather than the device graph given to OnDeviceSelected,
            // and keeps only the first match if several power modules are present.
            return device.GetArticlesAllWithOrderOnly<Module>(this.SolutionGraph).FirstOrDefault(mod => S71500Helper.IsPowerModule(this.ProductService, mod.Mlfb));
        }

        private ValueWithUnit GetPowerModuleMaxSumCurrent(string mlfb)
        {
            return ProductService.GetArticlePropertyValue(mlfb, "MaxSumCurrent");
        }
        #endregion Private Methods

        #region Protected Methods
        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
            if (device == null)
                return;

            var powerModule = this.GetPluggedPowerModule(device);
            if (powerModule == null)
                return;

            //calculate sum current consumption
            var sumCurrentConsumption = this.CalculationService.CalculateValueWithUnit("Limits.LimitsSumCurrentConsumption", device, deviceGraph);
            if (sumCurrentConsumption.IsNull)
                return;

            //load max current from articlegroup 'powermodule'
            var currentInRacksLimit = this.GetPowerModuleMaxSumCurrent(powerModule.Mlfb);
            if (currentInRacksLimit.IsNull)
                return;

            //compare values
            if (sumCurrentConsumption <= currentInRacksLimit)
                return;

            this.ConstraintViolations.Add(new Rule.RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { sumCurrentConsumption.AsDisplayValue() }
            });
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
