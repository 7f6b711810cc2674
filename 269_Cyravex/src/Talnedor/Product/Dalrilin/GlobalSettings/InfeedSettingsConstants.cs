/*
 * Holds the configurator name prefix used for infeed settings.
 */
namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings;
internal static class InfeedSettingsConstants
{
    public const string ConfiguratorPrefix = "InfeedSettings";
}
