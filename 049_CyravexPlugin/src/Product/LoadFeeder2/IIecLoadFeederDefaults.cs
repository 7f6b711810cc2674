/*
 * IEC feeder defaults that add InstallationAltitude and MinimumCableCrossSectionInside, and name
 * the cabinet temperature AirTemperatureInsideCabinet.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IIecLoadFeederDefaults
{
    StartType StartType { get; }
    ProtectionType ProtectionType { get; }
    OverloadProtection OverloadProtection { get; }
    CoordinationType CoordinationType { get; }
    OverloadClass OverloadClass { get; }
    /// <summary>
    /// Typed as Voltage here, while IFeeder2 and IFeederDefaults2 use the ControlCircuitVoltage
    /// enum.
    /// </summary>
    Voltage ControlCircuitVoltage { get; }
    LoadFeeder.ConnectionType ConnectionType { get; }
    ValueWithUnit AirTemperatureInsideCabinet { get; }
    ValueWithUnit InstallationAltitude { get; }
    ValueWithUnit MinimumCableCrossSectionInside { get; }
    IIecCableProperties CableInside { get; }
}
