// Keys of the PLC configuration's consequences that the drive-sizing plug-in reads through ISizerPlcConfiguration (191, 190).
namespace Desktop.Common.Infrastructure.Commons;

public static class ConfigResult
{
    /// <summary>Order number of the motion controller.</summary>
    public const string ControllerMlfb = "ControllerMlfb";

    /// <summary>Order number of the CNC software running on the controller.</summary>
    public const string CncSoftware = "CncSoftware";
}
