namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection;

/// <summary>
/// RefreshContentIsRunning is settable by callers, so the flag alone does not stop overlapping
/// RefreshContent calls.
/// </summary>
public interface IDialogUpdateViewModel
{
    /// <summary>
    /// Updates the cache with standard cables and refreshes the list of selectable cables.
    /// </summary>
    void RefreshContent();

    /// <summary>
    /// Indicates if cable cache is currently updated/refreshed.
    /// </summary>
    bool RefreshContentIsRunning { get; set; }
}
