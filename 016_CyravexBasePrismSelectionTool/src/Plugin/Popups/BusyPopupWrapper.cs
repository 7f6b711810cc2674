using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.Views;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups;

/// <summary>
/// Warapper for the busy popup.
/// <br />
/// Makes it easier to define the type of the popup via generics per default.
/// </summary>
internal class BusyPopupWrapper
{
    /// <summary>
    /// Keeps at most one busy popup; a non-null _popupInstance means the popup is shown.
    /// </summary>
    private readonly IPopupService _popupService;

    private BusyPopupViewModel? _popupInstance;

    public BusyPopupWrapper(IPopupService popupService)
    {
        _popupService = popupService;
    }

    /// <summary>
    /// Hides the busy popup.
    /// </summary>
    public void Hide()
    {
        // Calling Hide with nothing shown does nothing, so callers may call it unconditionally.
        if (!IsRunning())
        {
            return;
        }

        ((DelegateCommand<object>)_popupInstance.CloseCommand)?.Execute();
        // Clearing the instance lets the next Show open a fresh popup.
        _popupInstance = null;
    }

    /// <summary>
    /// Determines if the busy popup is already open.   
    /// </summary>
    public bool IsRunning()
    {
        return _popupInstance != null;
    }

    /// <summary>
    /// Shows the busy popup.
    /// </summary>
    /// <param name="content">Plugins need to provide their own content, that is displayed as content inside the busy popup.</param>
    public void Show(object content)
    {
        // A second Show while running is ignored and keeps the first content, not the new one.
        if (IsRunning())
        {
            return;
        }

        _popupInstance = new BusyPopupViewModel(content);

        // Show does not wait for the popup to close.
        _popupService.Show<BusyPopupView>(_popupInstance);
    }
}
