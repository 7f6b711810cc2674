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
    ExtraLarge,

    // The regular size of a project tree icon (the size that the tree's icon converter and the group commands ask for).
    Normal
}
