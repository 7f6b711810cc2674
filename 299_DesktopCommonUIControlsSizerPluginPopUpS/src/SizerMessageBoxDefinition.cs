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
        YesNoCancel
    }

    public enum SizerMessageBoxIcons
    {
        None,
        Information,
        Error,
        Warning,
        Question,
        Success
    }

    /// <summary>The button the user closed a message box with.</summary>
    public enum SizerMessageBoxSelection
    {
        Unknown,
        Ok,
        Yes,
        No,
        Cancel,
        Close
    }
}
