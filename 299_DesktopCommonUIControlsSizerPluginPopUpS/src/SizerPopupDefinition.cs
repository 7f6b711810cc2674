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
        YesNo = Yes | No
    }

    /// <summary>One footer button of a popup.</summary>
    public enum SizerPopupFooterButton
    {
        None,
        Ok,
        Cancel,
        Close,
        No,
        Yes
    }

    /// <summary>The buttons in the header of a popup: none, or the button that closes it.</summary>
    public enum SizerPopupHeaderButtons
    {
        None,
        Close
    }

    public enum SizerPopUpSize
    {
        Default,
        Small,
        Medium,
        Large,
        Full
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
        Fullscreen
    }
}
