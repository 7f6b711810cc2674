// Written from its callers (IPluginPopupService, CatalogPopupDefinition, 016 PluginPopupService, WrapperPopupViewModel,
// PopupPositionsHelper, PluginMessageBoxWrapper, the plug-ins 089-092, 270, 276): what a plug-in asks the host's popup
// service to show.
using System.Windows.Input;

namespace Cyravex.Plugin;

/// <summary>
///   A popup that shows a plug-in's view model, with its title, its footer and header buttons and their commands.
/// </summary>
[PublicAPI]
public class PopupDefinition
{
    /// <summary>The view model shown in the popup (required; one popup per content at a time).</summary>
    public object Content { get; set; }

    public string TitleTextId { get; set; }

    public PopupFooterButtons Buttons { get; set; }

    /// <summary>The footer button that the Enter key presses.</summary>
    public PopupFooterButton DefaultButton { get; set; }

    public PopupHeaderButtons HeaderButtons { get; set; }

    public PopupSize Size { get; set; }

    public PopupPosition Position { get; set; }

    /// <summary>The region of the shell the popup is shown in; null for the default one.</summary>
    public string Region { get; set; }

    public ICommand OkCommand { get; set; }

    public ICommand CancelCommand { get; set; }

    public ICommand YesCommand { get; set; }

    public ICommand NoCommand { get; set; }

    public ICommand CloseCommand { get; set; }

    /// <summary>Buttons of the plug-in's own beside the standard ones.</summary>
    public IList<CustomCommandDefinition> CustomCommands { get; } = new List<CustomCommandDefinition>();

    /// <summary>Asked before the popup closes with Ok or Yes; false keeps it open.</summary>
    public Func<Task<bool>> ValidateAsync { get; set; }
}

/// <summary>
///   The standard buttons in the footer of a popup (combinable).
/// </summary>
[Flags, PublicAPI]
public enum PopupFooterButtons
{
    None = 0,
    Ok = 1,
    Cancel = 2,
    Close = 4,
    No = 8,
    Yes = 16,
    OkCancel = Ok | Cancel
}

/// <summary>
///   One footer button of a popup.
/// </summary>
[PublicAPI]
public enum PopupFooterButton
{
    None,
    Ok,
    Cancel,
    Close,
    No,
    Yes
}

/// <summary>
///   The buttons in the header of a popup: none, or the button that closes it.
/// </summary>
[PublicAPI]
public enum PopupHeaderButtons
{
    None = 0,
    Close = 1,
    CloseButton = Close,
    CancelButton = 2
}

[PublicAPI]
public enum PopupSize
{
    Default,
    Small,
    Standard,
    Large,
    Full
}

/// <summary>
///   Where a popup stands on the screen; a popup of size Full always fills it.
/// </summary>
[PublicAPI]
public enum PopupPosition
{
    Center,
    TopLeft,
    TopCenter,
    TopRight,
    BottomLeft,
    BottomCenter,
    BottomRight,
    Fullscreen
}

/// <summary>
///   A message box: its title and message (text ids), its icon and its buttons.
/// </summary>
[PublicAPI]
public class MessageBoxDefinition
{
    public string Title { get; set; }

    public string Message { get; set; }

    public MessageBoxIcons Icon { get; set; }

    public MessageBoxFooterButtons FooterButtons { get; set; }
}

[PublicAPI]
public enum MessageBoxFooterButtons
{
    Ok,
    OkCancel,
    YesNo,
    YesNoCancel
}

[PublicAPI]
public enum MessageBoxIcons
{
    None,
    Information,
    Error,
    Warning,
    Question,
    Success
}

/// <summary>
///   The button with which the user closed a message box.
/// </summary>
[PublicAPI]
public enum MessageBoxSelection
{
    Unknown,
    Ok,
    Yes,
    No,
    Cancel,
    Close
}
