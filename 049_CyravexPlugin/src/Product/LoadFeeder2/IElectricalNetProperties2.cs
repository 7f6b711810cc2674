/*
 * SystemConfiguration is the LoadFeeder enum, NominalVoltage is typed Voltage, and Frequency is a
 * ValueWithUnit.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IElectricalNetProperties2
{
    SystemConfiguration SystemConfiguration { get; }
    ValueWithUnit Frequency { get; }
    Voltage NominalVoltage { get; }
}
