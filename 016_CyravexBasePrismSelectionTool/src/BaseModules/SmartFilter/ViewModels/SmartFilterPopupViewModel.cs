using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels;

/// <summary>
///     Represents the view model of the Smart Filter.
/// </summary>
public class SmartFilterPopupViewModel : BasePopupViewModel
{
    private SmartFilterContentViewModel _smartFilterContentArea;

    /// <summary>
    ///     Initializes a new instance of the <see cref="SmartFilterPopupViewModel" /> class.
    /// </summary>
    public SmartFilterPopupViewModel(SmartFilterParameter smartFilterParameter)
    {
        // Commands are registered before Refresh so the content has them from its first load; if
        // Refresh throws, construction fails.
        _smartFilterContentArea = new(smartFilterParameter);
        _smartFilterContentArea.RegisterCommands();
        _smartFilterContentArea.Refresh();
        // Assigned after Refresh, so this command is only set once the content has loaded.
        _smartFilterContentArea.SelectionFinishedCommand = new DelegateCommand<object>(_ => OnSelectionFinishedCommandExecute());
    }

    /// <summary>
    ///     Called when [selection finished command execute].
    /// </summary>
    private void OnSelectionFinishedCommandExecute()
    {
        // Finishing a selection closes the popup through the base close command.
        CloseCommand?.Execute();
    }

    /// <summary>
    ///     The content area of the <see cref="SmartFilterPopupViewModel" />.
    /// </summary>
    public SmartFilterContentViewModel SmartFilterContentArea
    {
        get
        {
            return _smartFilterContentArea;
        }

        set
        {
            _smartFilterContentArea = value;
            RaisePropertyChanged();
        }
    }

    /// <inheritdoc />
    public override void Refresh()
    {
        // A parameterless refresh is routed through the overload so both paths reset the view.
        Refresh(null);
    }

    /// <summary>
    ///     Refreshes the page with the given parameter.
    /// </summary>
    protected override void Refresh(object additionalInfos)
    {
        base.Refresh();
        // The view is reset immediately after refreshing.
        Reset();
    }

    /// <summary>
    ///     Disposes this instance.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        // Disposing the content also unsubscribes it from setting-changed messages and clears its
        // commands.
        _smartFilterContentArea.Dispose();
        Reset();
    }

    /// <summary>
    ///     Registers the events.
    /// </summary>
    protected override void RegistEvents()
    {
    }

    /// <summary>
    ///     Unregisters the events.
    /// </summary>
    protected override void UnregistEvents()
    {
    }
}
