/*
 * Holds the container type "24v", the same value as
 * ConverterGraphContainerNames.ContainerType_24vConsumers, so both constants name one container
 * type.
 */
namespace Shared.Common.Infrastructure.PropertyNames.ControlElectronics;

public static class ControlElectronicsGraphContainerNames
{
    public const string ContainerType_24vConsumers = "24v";
}
