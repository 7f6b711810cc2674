/*
 * Read-only cable data, where Isolation and ConductorMaterial resolve to the LoadFeeder enums, and
 * CrossSection, Length and VoltageDrop are ValueWithUnit values.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder;

[PublicAPI]
public interface ICableProperties
{
    ConductorMaterial ConductorMaterial { get; }
    ValueWithUnit CrossSection { get; }
    IecInstallationMethod IecInstallationMethod { get; }
    Isolation Isolation { get; }
    ValueWithUnit Length { get; }
    int NoOfLoadsInDuct { get; }
    ValueWithUnit VoltageDrop { get; }
}
