namespace Cyravex.Business.SelectionTool.Services;

/// <summary>
/// These are the keys used to read values from a drive train's context container.
/// </summary>
public enum DriveTrainContextContainerKey
{
    Token,
    Mlfb,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    GearBoxMlfb,
    MLFB,
    PrimaryToken
}
