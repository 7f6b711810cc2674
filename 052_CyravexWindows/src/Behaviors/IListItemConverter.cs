namespace Cyravex.Windows.Behaviors
{

    /// <summary>
    /// Maps items between a master list and a target list in both directions; a null result marks a
    /// failed conversion, so callers must check for null.
    /// </summary>
    public interface IListItemConverter
    {

        /// <summary>
        /// Converts an master item into a target list item.
        /// <para>Return <c>null</c> when conversion failed.</para>
        /// </summary>
        /// <param name="masterListItem">The master list item.</param>
        object Convert(object masterListItem);


        /// <summary>
        /// Converts an target list item into a master item.
        /// <para>Return <c>null</c> when conversion failed.</para>
        /// </summary>
        /// <param name="targetListItem">The target list item.</param>
        object ConvertBack(object targetListItem);

    }

}
