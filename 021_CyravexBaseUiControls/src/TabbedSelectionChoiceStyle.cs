namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the style of a choice along the <see cref="TabbedSelection"/>.
    /// </summary>
    /// <remarks>
    /// In the current state of the work, a tab selection style
    /// cannot lead to a mixture of styles.
    /// </remarks>
    public enum TabbedSelectionChoiceStyle
    {
        /// <summary>
        /// The tab choice is provided as a combination of a
        /// combobox and an accompanying dynamic styling thereafter.
        /// </summary>
        ComboBox,

        /// <summary>
        /// The tab choice is provided as a combination of a
        /// listbox and an accompanying dynamic styling thereafter.
        /// </summary>
        ListBox,

        /// <summary>
        /// The tab choice is provided as a combination of a
        /// radiobutton and an accompanying dynamic styling thereafter.
        /// </summary>
        RadioButtons,

        /// <summary>
        /// Represents the tab choice to be provided as i.e. a sidebar
        /// image and a main navigation style into a dynamic content.
        /// </summary>
        Images
    }
}
