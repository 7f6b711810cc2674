/*
 * SystemConfiguration is the LoadFeeder enum, so ThreePhase is available, and Standard uses
 * ElectricalStandard, where Iec equals IEC.
 */
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.Product.LoadFeeder2;

[PublicAPI]
public interface IIecInfeedDefaults
{
    SystemConfiguration SystemConfiguration { get; }
    ValueWithUnit NominalVoltage { get; }
    ValueWithUnit Frequency { get; }
    ValueWithUnit ShortCircuitCurrentRating { get; }
    ValueWithUnit RatedDiversityFactor { get; }
    ElectricalStandard Standard { get; }
}
