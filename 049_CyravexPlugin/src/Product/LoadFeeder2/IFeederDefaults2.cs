/*
 * Default feeder settings matching the setting members of IFeeder2 one for one, with the cable
 * named CablePropertiesInside, and ControlCircuitVoltage is the enum here, unlike in
 * IIecLoadFeederDefaults.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IFeederDefaults2
{
    IIecCableProperties CablePropertiesInside { get; }
    ConnectionType ConnectionType { get; }
    ControlCircuitVoltage ControlCircuitVoltage { get; }
    CoordinationType CoordinationType { get; }
    OverloadClass OverloadClass { get; }
    OverloadProtection OverloadProtection { get; }
    ProtectionType ProtectionType { get; }
    StartType StartType { get; }
    ValueWithUnit TemperatureInsideCabinet { get; }
}
