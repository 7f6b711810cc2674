/*
 * Cable or Wireless medium; Cable, declared first, is the default.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    public enum TransmissionMediumTypes
    {
        Cable,
        Wireless
    }
}
