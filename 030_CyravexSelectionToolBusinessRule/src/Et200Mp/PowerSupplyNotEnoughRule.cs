/*
 * Supplies the inherited power-budget rule with the calculation service for "ET200_MP", built from
 * the device family the product service reports. Evaluation is limited to devices of that type.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp
{
    public class PowerSupplyNotEnoughRule : BasePowerSupplyNotEnoughRule
    {
        protected override ICalculationService CalculationService
        {
            get
            {
                // Resolved on every access, so a missing product service only surfaces as a
                // RuleException when the service is requested, not when the rule is created.
                var productService = FactLocator.ResolveGlobal<IProductService>();
                if (productService == null)
                {
                    throw new Rule.RuleException(this, "No IProductService");
                }

                return CalculationServiceLocator.GetCalculationService(
                    new DeviceType("ET200_MP", productService.GetDeviceFamily("ET200_MP")),
                    productService);
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
        }
    }
}
