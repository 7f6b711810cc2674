namespace Cyravex.SelectionTool.Business.Rules.Base.Helper
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Rule;

    /// <summary>
    /// Helper class to determine calculation services.
    /// </summary>
    internal static class CalculationServiceHelper
    {
        /// <summary>
        /// Gets the calculation service to use for a device.
        /// </summary>
        /// <param name="deviceType">The device type id.</param>
        /// <param name="rule">The rule the calculation service will be used in.</param>
        /// <param name="calculationServiceLocator">The calculation service locator to query for the service.</param>
        /// <returns>An <see cref="ICalculationService"/>.</returns>
        /// <exception cref="RuleException">If no product service is available.</exception>
        public static ICalculationService GetCalculationService(string deviceType, IRule rule, ICalculationServiceLocator calculationServiceLocator)
        {
            // The product service is resolved per call from the rule's fact locator, so each rule
            // uses its own registration.
            var productService = rule.FactLocator.ResolveGlobal<IProductService>();

            if (productService == null)
                throw new RuleException(rule, "No IProductService");

            // The device family comes from the product service, so both the type id and the family
            // together select the calculation service.
            return calculationServiceLocator
                .GetCalculationService(new DeviceType(deviceType, productService.GetDeviceFamily(deviceType)), productService);
        }
    }
}
