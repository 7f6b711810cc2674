/*
 * Feeder settings as exposed by IFeeder2.CurrentSettings, with the same setting members as
 * IFeeder2, except that Voltage, of type Voltage, stands where IFeeder2 has the
 * ControlCircuitVoltage enum.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IFeederConfiguration2
{
    IIecCableProperties CableInside { get; }
    LoadFeeder.ConnectionType ConnectionType { get; }
    Voltage Voltage { get; }
    CoordinationType CoordinationType { get; }
    OverloadClass OverloadClass { get; }
    OverloadProtection OverloadProtection { get; }
    ProtectionType ProtectionType { get; }
    StartType StartType { get; }
    ValueWithUnit TemperatureInsideCabinet { get; }
}
