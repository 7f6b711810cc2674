/*
 * Has a single member, LessThan1000, at 0, which is also the default.
 */
namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum InstallationAltitudeUl
{
    LessThan1000,
}
