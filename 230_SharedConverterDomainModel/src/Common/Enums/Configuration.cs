namespace Shared.Converter.DomainModel.Common.Enums;

/// <summary>
/// Defines the type of configuration that can be selected for a spare part product.
/// </summary>
/// <remarks>
/// For spare parts, exactly one type of configuration is mandatory. 
/// It is possible to select mixed configuration e.g. cabinet unit and installation device.
/// </remarks>
public enum Configuration
{
    /// <summary>
    /// Not a valid configuration.
    /// </summary>
    UNKNOWN,

    /// <summary>
    /// Spare part for a cabinet unit configuration.
    /// </summary>
    CabinetUnit,

    /// <summary>
    /// Spare part for an installation device configuration.
    /// </summary>
    InstallationDevice,

    /// <summary>
    /// Spare part for a motor integrated configuration. This setting is used
    /// only for mass spare parts E-comp that are suitable for motor integrated (inside motor) drive configuration 
    /// and where the same spare part is used for both motor integrated and non motor integrated configuration.
    /// </summary>
    MotorIntegrated,

    /// <summary>
    /// Spare part for a distributed drive that is not motor integrated configuration. This setting is used
    /// only for mass spare parts E-comp that are suitable for distributed drive configuration 
    /// and where the same spare part is used for both motor integrated and non motor integrated configuration.
    /// </summary>
    DistributedNotMotorIntegrated
}
