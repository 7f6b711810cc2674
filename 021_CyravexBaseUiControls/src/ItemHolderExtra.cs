namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// Specifies the possible extra content for the <see cref="ItemHolder"/> controls.
    /// </summary>
    public enum ItemHolderExtra
    {
        /// <summary>
        /// A text content value will be shown.
        /// </summary>
        Description,

        /// <summary>
        /// A numeric value with a brass circle background will be shown.
        /// </summary>
        Count
    }
}
