namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;

/// <summary>
/// Chooses which kind of power-failure bridging the battery selector offers.
/// </summary>
public enum Psu8600PowerFailureBridgingSelectorMode
{
    Ups,
    Buf
}
