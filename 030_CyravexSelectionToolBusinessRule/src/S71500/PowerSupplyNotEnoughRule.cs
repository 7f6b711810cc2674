/*
 * Specialises the shared power-supply check for S7_1500 by supplying its own calculation service
 * and narrowing When to S7_1500 devices.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using Base;
    using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
    using Rule;

    /// <summary>
    /// Checks the power consumption of the power supply module against the consumption of all other modules.
    /// </summary>
    public class PowerSupplyNotEnoughRule : BasePowerSupplyNotEnoughRule
    {
        #region Protected Properties

        protected override Cyravex.Business.SelectionTool.Services.ICalculationService CalculationService
        {
            get
            {
                // Each read of this property resolves the global IProductService again. It then
                // builds a new S7_1500 DeviceType from that service's device family before asking
                // CalculationServiceLocator for the matching service.
                var productService =
                    this.FactLocator
                        .ResolveGlobal<Cyravex.Business.SelectionTool.Services.IProductService>();

                // Without a product service the device type cannot be built, so the property
                // throws a RuleException rather than returning null.
                if (productService == null)
                    throw new Cyravex.Rule.RuleException(this, "No IProductService");

                return CalculationServiceLocator.GetCalculationService(
                    new Cyravex.Business.SelectionTool.Model.DeviceType("S7_1500", productService.GetDeviceFamily("S7_1500")),
                    productService);
            }
        }
        #endregion Protected Properties

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }
    }
}
