using System.Windows;


namespace Cyravex.Windows.DragAndDrop
{
    /// <summary>
    /// Provides methods required for allowing an object to be a source of drag operations.
    /// </summary>
    public interface IDragSource
    {
        /// <summary>
        /// Supplies the payload and the allowed effects for a drag that starts from the given data
        /// context.
        /// </summary>
        object GetData(object dataContext);
        DragDropEffects GetDragEffects(object dataContext);
    }
}
