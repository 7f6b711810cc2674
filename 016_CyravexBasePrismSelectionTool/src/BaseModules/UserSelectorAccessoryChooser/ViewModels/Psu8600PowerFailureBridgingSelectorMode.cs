namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;

/// <summary>
/// Chooses which kind of power-failure bridging the battery selector offers.
/// </summary>
public enum Psu8600PowerFailureBridgingSelectorMode
{
    Ups,
    Buf,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Normal
}
