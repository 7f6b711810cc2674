namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the possible styles of a <see cref="TabbedSelection"/>.
    /// </summary>
    public enum TabbedSelectionStyle
    {
        /// <summary>
        /// This style provides the full size view of a main navigation bar,
        /// and is very suitable for a main menu at the initial step.
        /// </summary>
        MainNavigation,

        /// <summary>
        /// This style shrinks the sizes of the background and the font size.
        /// It is not intendes to switch too many times between <see cref="MainNavigation"/>
        /// and this style, since it messes up the visual outlook.
        /// </summary>
        ProcessNavigation
    }
}
