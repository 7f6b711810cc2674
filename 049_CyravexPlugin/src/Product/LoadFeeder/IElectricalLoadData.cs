/*
 * Read-only cable and duty data of a load, where CableType is typed as Isolation and
 * InstallationMethod uses IecInstallationMethod, not InstallationMethodIec.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder;

[PublicAPI]
public interface IElectricalLoadData
{
    ValueWithUnit CableLength { get; }
    Isolation CableType { get; }
    ConductorMaterial ConductorMaterial { get; }
    IecInstallationMethod InstallationMethod { get; }
    int NoOfLoadsInDuct { get; }
    IecUtilizationCategory UtilizationCategory { get; }
}
