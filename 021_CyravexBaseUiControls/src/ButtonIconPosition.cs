namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Represents the relative position of an <see cref="Icon"/> towards its <see cref="Button"/>.
    /// </summary>
    public enum ButtonIconPosition
    {
        /// <summary>
        /// The icon is positioned in front of the text.
        /// </summary>
        Front,

        /// <summary>
        /// The icon is positioned thereafter the text.
        /// </summary>
        Back
    }
}
