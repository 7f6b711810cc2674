/*
 * A supply point with its net data, IkMax, IkMin, diversity factor and standard, and it implements
 * INotifyPropertyChanged for change subscribers.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using System.ComponentModel;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IInfeed : INotifyPropertyChanged
{
    IElectricalNetProperties2 ElectricalNet { get; }
    ValueWithUnit IkMax { get; }
    ValueWithUnit RatedDiversityFactor { get; }
    ValueWithUnit IkMin { get; }
    ElectricalStandard Standard { get; }
}
