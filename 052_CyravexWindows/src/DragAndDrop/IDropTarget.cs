using System.Windows;


namespace Cyravex.Windows.DragAndDrop
{
    /// <summary>
    /// Provides methods required for allowing an object to be the target of a drag and drop operation.
    /// </summary>
    public interface IDropTarget
    {
        /// <summary>
        /// GetDropEffects decides whether a drop is accepted; Drop then handles the data for the
        /// given data context.
        /// </summary>
        void Drop(IDataObject dataObject, object dataContext);
        DragDropEffects GetDropEffects(IDataObject dataObject, object dataContext);
    }
}
