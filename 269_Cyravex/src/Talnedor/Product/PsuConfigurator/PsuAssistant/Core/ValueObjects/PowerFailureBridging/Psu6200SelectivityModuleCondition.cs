/*
 * Selectivity module condition bound to the "SitopPsu6200" product line; its ranges and limits are
 * set through properties.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging
{
    internal class Psu6200SelectivityModuleCondition : SelectivityModuleCondition
    {
        public Psu6200SelectivityModuleCondition()
            : base("SitopPsu6200")
        {
        }
    }
}
