namespace Shared.Common.Infrastructure.PropertyNames.Motor;

/// <summary>
/// Container type names. ContainerType4DriveSystem_Inverter stores just "Inverter".
/// </summary>
public static class MotorGraphContainerNames
{
    /// <summary>
    /// Motor Container
    /// </summary>
    public const string ContainerType4Motor = "Motor";

    /// <summary>
    /// Adapter Gearbox Container
    /// </summary>
    public const string ContainerType4AdapterGearbox = "AdapterGearbox";

    /// <summary>
    /// Inverter Container  
    /// </summary>
    public const string ContainerType4DriveSystem_Inverter = "Inverter";
}
