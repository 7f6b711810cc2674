/*
 * Declares a check for dragging between two named properties, and a call for setting pin
 * visibility.
 */
namespace Desktop.Common.UI.Controls.SizerTable
{
    public interface ISizerDragDropComposition
    {
        bool IsDraggableFrom(object movement, string fromProperty, string toProperty);
        void SetVisibilityToPins(string parameterName);
    }
}
