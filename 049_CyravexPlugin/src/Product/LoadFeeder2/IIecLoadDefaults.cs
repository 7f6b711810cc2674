/*
 * Load defaults that match four IElectricalLoad2 members in both name and type, from
 * AirTemperatureOutsideCabinet to CableOutside.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IIecLoadDefaults
{
    ValueWithUnit AirTemperatureOutsideCabinet { get; }
    IecUtilizationCategory IECUtilizationCategory { get; }
    ValueWithUnit MinimumCableCrossSectionOutside { get; }
    IIecCableProperties CableOutside { get; }
}
