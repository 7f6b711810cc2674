/*
 * A load with its net, ratings, outside cable and short-circuit values, and it implements
 * INotifyPropertyChanged for change subscribers. AssociatedFeeder is its only setter and pairs
 * with IFeeder2.AssociatedLoad, but nothing in these interfaces keeps the two links in step.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System.ComponentModel;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IElectricalLoad2 : INotifyPropertyChanged
{
    string DisplayName { get; }
    IFeeder2 AssociatedFeeder { get; set; }
    ValueWithUnit Current { get; }
    ValueWithUnit Power { get; }
    IecUtilizationCategory IECUtilizationCategory { get; }
    IIecCableProperties CableOutside { get; }
    IElectricalNetProperties2 ElectricalNet { get; }
    ElectricalLoadType LoadType { get; }

    ValueWithUnit Ikmin { get; }
    ValueWithUnit MinimumCableCrossSectionOutside { get; }

    ValueWithUnit Ikmax { get; }
    ValueWithUnit AirTemperatureOutsideCabinet { get; }
}
