namespace Cyravex.Plugin.Wpf.Controls;

public enum IconSize
{
    /// <summary>
    /// Named icon sizes; Default comes first as the zero value.
    /// </summary>
    Default,
    Micro,
    Mini,
    ToolBar,
    Small,
    Middle,
    Large,
    ExtraLarge
}
