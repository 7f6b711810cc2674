using System.Windows.Input;

namespace Desktop.Common.UI.Controls.SizerPluginPopUpService
{
    /// <summary>
    /// A popup: its content (view model or element), title text id, footer and header buttons, size, position,
    /// the region it is shown in and the commands its buttons run.
    /// </summary>
    public class SizerPopupDefinition
    {
        public object Content { get; set; }

        public string TitleTextId { get; set; }

        public SizerPopupFooterButtons Buttons { get; set; }

        /// <summary>The footer button that the Enter key presses.</summary>
        public SizerPopupFooterButton DefaultButton { get; set; }

        public SizerPopupHeaderButtons HeaderButtons { get; set; }

        public SizerPopUpSize Size { get; set; }

        public SizerPopUpPosition Position { get; set; }

        /// <summary>The region of the shell the popup is shown in; null for the default one.</summary>
        public string Region { get; set; }

        public ICommand OkCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand YesCommand { get; set; }

        public ICommand NoCommand { get; set; }

        public ICommand CloseCommand { get; set; }

        /// <summary>Asked before the popup closes with Ok or Yes; false keeps it open.</summary>
        public Func<Task<bool>> ValidateAsync { get; set; }
    }

    /// <summary>The standard buttons in the footer of a popup (combinable).</summary>
    [Flags]
    public enum SizerPopupFooterButtons
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Close = 4,
        No = 8,
        Yes = 16,
        OkCancel = Ok | Cancel,
        YesNo = Yes | No,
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

    /// <summary>One footer button of a popup.</summary>
    public enum SizerPopupFooterButton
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

    /// <summary>The buttons in the header of a popup: none, or the button that closes it.</summary>
    public enum SizerPopupHeaderButtons
    {
        None,
        Close,
        // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
        NONE = None,
        EXPANDER = 3
    }

    public enum SizerPopUpSize
    {
        Default,
        Small,
        Medium,
        Large,
        Full,
        // The names that the drive-sizing plug-in (190 SizerPluginPopupService) maps.
        AUTO = Default,
        INITIAL_SIZE_RELATIVE_PARENT = 5
    }

    public enum SizerPopUpPosition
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
}
