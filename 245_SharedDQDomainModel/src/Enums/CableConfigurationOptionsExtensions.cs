// Which cable parts a cable configuration option holds, as the connector handling of the DQ domain services
// (246's DriveCliqConnectorHandler) reads them; 158's connection configurator lists its products by them.
namespace Shared.DQ.DomainModel.Enums;

public static class CableConfigurationOptionsExtensions
{
    /// <summary>An accessory (bushing, flange) sits between the basic cable and the first extension cable.</summary>
    public static bool HasBushing(this CableConfigurationOptions option) =>
        option is CableConfigurationOptions.UTurn_Basic or CableConfigurationOptions.Direct_Basic;

    public static bool HasFirstExtension(this CableConfigurationOptions option) => option != CableConfigurationOptions.Basic;

    public static bool HasSecondExtension(this CableConfigurationOptions option) =>
        option is CableConfigurationOptions.Direct_Basic or CableConfigurationOptions.Extension_2Cables;
}
