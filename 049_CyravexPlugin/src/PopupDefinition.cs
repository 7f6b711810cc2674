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
    OkCancel = Ok | Cancel,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    NONE = None,
    OK = Ok,
    CANCEL = Cancel,
    CLOSE = Close,
    NO = No,
    YES = Yes,
    OK_CANCEL = OkCancel,
    YES_NO = Yes | No,
    ABORT = 32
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
    Yes,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    OKBUTTON = Ok,
    CANCELBUTTON = Cancel,
    CLOSEBUTTON = Close,
    NOBUTTON = No,
    ABORTBUTTON = 6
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
    CancelButton = 2,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    NONE = None,
    EXPANDER = 3
}

[PublicAPI]
public enum PopupSize
{
    Default,
    Small,
    Standard,
    Large,
    Full,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    AUTO = Default,
    INITIAL_SIZE_RELATIVE_PARENT = 5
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
    Fullscreen,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    TOP_LEFT = TopLeft,
    TOP_CENTER = TopCenter,
    TOP_RIGHT = TopRight,
    MIDDLE_CENTER = Center,
    BOTTOM_LEFT = BottomLeft,
    BOTTOM_CENTER = BottomCenter,
    BOTTOM_RIGHT = BottomRight,
    MIDDLE_LEFT = 8,
    MIDDLE_RIGHT = 9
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
    YesNoCancel,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    OK = Ok,
    OK_CANCEL = OkCancel,
    YES_NO = YesNo,
    NONE = 4
}

[PublicAPI]
public enum MessageBoxIcons
{
    None,
    Information,
    Error,
    Warning,
    Question,
    Success,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    NONE = None,
    INFO = Information,
    ERROR = Error,
    WARN = Warning,
    WARN_QUESTION = Question,
    WARN_INFO = 6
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
    Close,
    // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
    OK = Ok,
    YES = Yes,
    NO = No,
    CANCEL = Cancel,
    CLOSED = Close
}
