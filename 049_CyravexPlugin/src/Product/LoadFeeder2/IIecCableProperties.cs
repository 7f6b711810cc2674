/*
 * Unlike ICableProperties, every member has a setter, but there is no CrossSection or VoltageDrop.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IIecCableProperties
{
    ConductorMaterial ConductorMaterial { get; set; }
    IecInstallationMethod IecInstallationMethod { get; set; }
    Isolation Isolation { get; set; }
    ValueWithUnit Length { get; set; }
    int NoOfLoadsInDuct { get; set; }
}
