namespace Cyravex.Business.SelectionTool.Services;

/// <summary>
/// These are the keys used to read values from a drive train's context container.
/// </summary>
public enum DriveTrainContextContainerKey
{
    Token,
    Mlfb
}
