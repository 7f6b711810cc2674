namespace Siemens.Dalrilin.CPD.Common;

using Cyravex.Plugin.Product.LoadFeeder;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common.Attributes;

/// <summary>
/// Represents the electrical net properties.
/// </summary>
public interface ICpdElectricalNetProperties
{
    /// <summary>
    /// Gets the frequency of the electrical net.
    /// </summary>
    [DeviceSelectionRelevant]
    ValueWithUnit Frequency { get; }

    /// <summary>
    /// Gets the nominal voltage of the electrical net.
    /// </summary>
    Voltage NominalVoltage { get; }

    /// <summary>
    /// Gets the system configuration of the electrical net.
    /// </summary>
    string SystemConfiguration { get; }

    /// <summary>
    /// Gets the electrical standard.
    /// </summary>
    ElectricalStandard Standard { get; }
}
