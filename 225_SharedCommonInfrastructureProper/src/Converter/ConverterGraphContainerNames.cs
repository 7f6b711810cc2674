/*
 * Container type names for converter-related containers. The "24v" value equals
 * ControlElectronicsGraphContainerNames.ContainerType_24vConsumers, so the two constants name the
 * same container type.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Converter;

public static class ConverterGraphContainerNames
{
    public const string ContainerType_Inverter = "Inverter";
    public const string ContainerType_MotorModule = "MotorModule";
    public const string ContainerType_LineModule = "LineModule";
    public const string ContainerType_DqParticipant = "DqParticipant";
    public const string ContainerType_24vConsumers = "24v";
    /// <summary>
    /// The value is "Csm". This is a different string from CsmGraphPropertyNames.ContainerTypeCsm,
    /// which is "ControlSupplyModule", so the two cannot be swapped.
    /// </summary>
    public const string ContainerType_ControlSupplyModule = "Csm";
}
