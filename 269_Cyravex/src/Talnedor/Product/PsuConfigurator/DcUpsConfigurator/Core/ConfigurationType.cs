/*
 * Three configuration kinds; Standard, declared first, is the default.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core
{
    public enum ConfigurationType
    {
        Standard,
        LongLifetime,
        ExtremeTemperature
    }
}
