namespace Desktop.Common.UI.Controls.SizerPluginPopUpService
{
    /// <summary>
    /// A message box: its title and message (text ids), its icon and its buttons.
    /// </summary>
    public class SizerMessageBoxDefinition
    {
        public string Title { get; set; }

        public string Message { get; set; }

        public SizerMessageBoxIcons Icon { get; set; }

        public SizerMessageBoxFooterButtons FooterButtons { get; set; }
    }

    public enum SizerMessageBoxFooterButtons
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

    public enum SizerMessageBoxIcons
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

    /// <summary>The button the user closed a message box with.</summary>
    public enum SizerMessageBoxSelection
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
}
