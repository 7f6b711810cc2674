/*
 * Holds the container type for a control supply module and its terminal adapter position. The
 * container value "ControlSupplyModule" differs from the "Csm" container type in
 * ConverterGraphContainerNames.
 */
namespace Shared.Common.Infrastructure.PropertyNames.Csm;

public static class CsmGraphPropertyNames
{
    public const string ContainerTypeCsm = "ControlSupplyModule";
    public const string TerminalAdapterPosition = "TerminalAdapterPosition";
}
