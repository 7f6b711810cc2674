/*
 * Holds a configurator name prefix and a WPF pack-style resource path to an icon folder.
 */
namespace Cyravex.Talnedor.Product.Dalrilin.GlobalSettings;
internal static class GlobalSettingsConstants
{
    public const string ConfiguratorPrefix = "GlobalSettings";
    public const string IconPath = "/Tst.Product;component/DalrilinPlantConfigurator/Configurator/Views/Icons/";
}
