namespace Cyravex.Base.Windows.SelectionTool.Controls.ContentControl;

/// <summary>
/// Controls how clicking GhostItems changes their selection state; None disables selection
/// entirely.
/// </summary>
public enum GhostSelectionMode
{
    /// <summary>
    /// Only one Ghost can be selected. If you try to select another one, all other GhostItems are unselected.
    /// </summary>
    Single,
    
    /// <summary>
    /// Only one Ghost can be selected. If you try to select another one, all other GhostItems are unselected.
    /// Unlike normal "Single", even if you try to use this GhostItem, it will not be unselected.
    /// </summary>
    SingleExtended,
    
    /// <summary>
    /// Multiple GhostsItems can be selected.
    /// </summary>
    Multiple,
    
    /// <summary>
    /// The GhostItems can't be selected.
    /// </summary>
    None
}
