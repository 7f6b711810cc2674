using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common.Models;

/// <summary>
/// Net properties for UL projects. Standard is fixed to UL and cannot be set.
/// </summary>
public class UlElectricalNetPropertiesModel : IUlElectricalNetProperties, ICpdElectricalNetProperties
{
    public ElectricalStandard Standard { get; } = ElectricalStandard.UL;
    public UlSystemConfiguration SystemConfiguration { get; set; }
    public ValueWithUnit Frequency { get; set; }
    public UlMainCircuitVoltage NominalVoltage { get; set; }
    public Standard ElectricalStandardInsideCabinet { get; set; }
    public Standard ElectricalStandardOutsideCabinet { get; set; }

    /// <summary>
    /// Maps the UL voltage enum to a numeric voltage in volts, tagged as Dc for DC24 and as Ac
    /// otherwise, for callers that use the common interface.
    /// </summary>
    Voltage ICpdElectricalNetProperties.NominalVoltage => CableDataUl.GetVoltage(NominalVoltage).As(Unit.Volt).AsVoltage(NominalVoltage == UlMainCircuitVoltage.DC24 ? VoltageType.Dc : VoltageType.Ac);
    /// <summary>
    /// Exposes the enum name as text, for example its member name rather than its numeric value.
    /// </summary>
    string ICpdElectricalNetProperties.SystemConfiguration => SystemConfiguration.ToString();
}
