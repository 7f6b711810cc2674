using System.Windows;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;

/// <summary>
/// Default handler for drag and drop target
/// </summary>
internal class DefaultHandler : DropHandler<FrameworkElement>
{
    /// <summary>
    /// Public Constructor
    /// </summary>
    /// <param name="associatedObject">Attached object of this behavior</param>
    public DefaultHandler(FrameworkElement associatedObject) : base(associatedObject)
    {
    }
}
