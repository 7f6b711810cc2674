/*
 * Selectivity module condition bound to the "SitopPsu8600" product line; its ranges and limits are
 * set through properties.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging
{
    internal class Psu8600SelectivityModuleCondition : SelectivityModuleCondition
    {
        public Psu8600SelectivityModuleCondition()
            : base("SitopPsu8600")
        {
        }
    }
}
