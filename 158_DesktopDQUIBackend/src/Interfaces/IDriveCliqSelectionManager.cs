using Shared.DQ.Infrastructure.Adapter.Interfaces;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
/// Selection manager for handling selections on Drive Device and Context Selector.
/// </summary>
public interface IDriveCliqSelectionManager
{
    /// <summary>
    /// Gets the selected DQAdapter.
    /// </summary>
    IDriveCliqAdapter SelectedDQAdapter { get; }

    /// <summary>
    /// Called when the selection of a new DQAdapter has changed.
    /// </summary>
    event EventHandler SelectedDQAdapterChanged;

    /// <summary>
    /// Selects the appropriate <see cref="IDriveCliqAdapter"/>.
    /// </summary>
    void SelectDQAdapter(string deviceId);
}
