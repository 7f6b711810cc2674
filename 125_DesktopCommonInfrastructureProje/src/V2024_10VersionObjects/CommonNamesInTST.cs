/*
 * Internal container names for the DriveCliq, signal, temperature, and first and second
 * machine-encoder connections. The SignalConnection value equals the one in
 * CableGraphNamesRedesign.
 */
namespace Desktop.Common.Infrastructure.ProjectMigration.V2024_10VersionObjects;

internal static class CommonNamesInTST
{
    public const string ContainerType_DriveCliqConnection = "DriveCliqConnection";

    public const string ContainerType_CableSignalConnection = "SignalConnection";
    public const string ContainerType_CableTemperatureConnection = "TemperatureConnection"; 
    public const string ContainerType_CableFirstMachineEncoderConnection = "FirstMachineEncoderConnection"; 
    public const string ContainerType_CableSecondMachineEncoderConnection = "SecondMachineEncoderConnection";
}
