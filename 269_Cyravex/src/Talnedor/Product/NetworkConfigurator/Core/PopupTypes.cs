/*
 * Three popup kinds, numbered 0 to 2 in declaration order.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    public enum PopupTypes
    {
        PowerSupplyProperties,
        ConsumptionDetails,
        AsiChooserPopup,
    }
}
