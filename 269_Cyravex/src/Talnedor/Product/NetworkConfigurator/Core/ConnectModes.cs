/*
 * Three connect modes; All is declared first and so is the default value.
 */
namespace Cyravex.Talnedor.Product.NetworkConfigurator.Core
{
    public enum ConnectModes
    {
        All,
        Dc24Volt1L,
        Dc24Volt2L
    }
}
