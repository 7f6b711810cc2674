/*
 * Holds the connector choices for one cable: a configuration option, an optional cabinet
 * wall-crossing accessory and up to two optional extension connectors. Instances are built with
 * init-only properties, copied through the copy constructor or Clone, and compared by value over
 * these four properties.
 */
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel.Enums;

namespace Shared.DQ.DomainModel;

public sealed record CableConnectorsConfiguration : ICloneable<CableConnectorsConfiguration>
{
    #region Constructors

    public CableConnectorsConfiguration()
    {
    }

    /// <summary>
    /// A null source gives the same state as the parameterless constructor: Basic and three null
    /// connectors.
    /// </summary>
    public CableConnectorsConfiguration(CableConnectorsConfiguration other)
    {
        CableConfigurationOption = other?.CableConfigurationOption ?? CableConfigurationOptions.Basic;
        CabinetWallCrossingConnector = other?.CabinetWallCrossingConnector;
        FirstExtensionConnector = other?.FirstExtensionConnector;
        SecondExtensionConnector = other?.SecondExtensionConnector;
    }

    #endregion

    #region Properties

    public CableConfigurationOptions CableConfigurationOption { get; init; } = CableConfigurationOptions.Basic;
    public DriveCliqAccessoryType? CabinetWallCrossingConnector { get; init; }
    public DriveCliqExtensionConnectorType? FirstExtensionConnector { get; init; }
    public DriveCliqExtensionConnectorType? SecondExtensionConnector { get; init; }
    #endregion

    #region Methods

    /// <summary>
    /// Every property is an enum or nullable enum, so this copy shares no references with the
    /// source.
    /// </summary>
    CableConnectorsConfiguration ICloneable<CableConnectorsConfiguration>.Clone() => this with { };

    public bool Equals(CableConnectorsConfiguration? other)
    {
        return other is not null
            && CableConfigurationOption == other.CableConfigurationOption
            && CabinetWallCrossingConnector == other.CabinetWallCrossingConnector
            && FirstExtensionConnector == other.FirstExtensionConnector
            && SecondExtensionConnector == other.SecondExtensionConnector;
    }

    /// <summary>
    /// Uses the same four properties as Equals, so equal instances hash alike; a new property must
    /// be added to both.
    /// </summary>
    public override int GetHashCode()
    {
        return HashCode.Combine(CableConfigurationOption, CabinetWallCrossingConnector, FirstExtensionConnector, SecondExtensionConnector);
    }

    #endregion
}
