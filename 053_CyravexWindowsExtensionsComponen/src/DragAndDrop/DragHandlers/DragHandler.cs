using System.Windows;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DragHandlers;

/// <summary>
/// Base drag source handler: prepares the source element of a <see cref="DragAndDropBehavior"/> for dragging
/// and undoes that on Dispose.
/// </summary>
public abstract class DragHandler : IDisposable
{
    protected DragHandler(DependencyObject associatedObject)
    {
        ArgumentNullException.ThrowIfNull(associatedObject, nameof(associatedObject));

        AssociatedObject = associatedObject;
    }

    /// <summary>
    /// Reference to the attached source object
    /// </summary>
    protected DependencyObject AssociatedObject { get; }

    /// <inheritdoc cref="IDisposable.Dispose"/>
    public virtual void Dispose()
    {
    }
}

/// <summary>
/// Default drag source handler: the source element is dragged as it is.
/// </summary>
internal class DefaultDragHandler : DragHandler
{
    public DefaultDragHandler(FrameworkElement associatedObject) : base(associatedObject)
    {
    }
}

/// <summary>
/// Determines a handler for a drag source dependent on its control type
/// </summary>
internal static class DragHandlerFactory
{
    public static DragHandler GetHandler(FrameworkElement associatedObject)
    {
        return new DefaultDragHandler(associatedObject);
    }
}
