using System.Windows;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;

/// <summary>
/// Abstraction with concrete typed <see cref="DropHandler.AssociatedObject"/>
/// </summary>
public abstract class DropHandler<T> : DropHandler where T : DependencyObject
{
    /// <summary>
    /// Public Constructor
    /// </summary>
    protected DropHandler(T associatedObject) : base(associatedObject)
    {
    }

    /// <summary>
    /// An instance of the associated object on which this drop behavior is attached
    /// </summary>
    protected new T AssociatedObject => (base.AssociatedObject as T)!;
}
