/*
 * None, Profinet or Usb; None is the default value.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core
{
    internal enum DataConnector
    {
        None,
        Profinet,
        Usb
    }
}
