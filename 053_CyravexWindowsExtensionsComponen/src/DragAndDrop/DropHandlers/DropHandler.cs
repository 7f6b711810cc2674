/*
 * Base handler for a drop target that connects the mouse drag events to the data contexts of the
 * source and target. On drag enter it sets the effect to Move or None by asking the target's
 * IDataReceiver whether it accepts the source's IDataSender data. Drag leave and drag over do
 * nothing here. On drop it runs the same check again before calling ReceiveData. Dispose is empty
 * so that subclasses can override it.
 */
using C1.WPF;
using Cyravex.Windows.DragAndDrop;
using System.Windows;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;

/// <summary>
/// Base drag and drop target handler
/// </summary>
public abstract class DropHandler : IDisposable
{
    /// <summary>
    /// Public Constructor
    /// </summary>
    /// <param name="associatedObject">Attached object of this behavior</param>
    protected DropHandler(DependencyObject associatedObject)
    {
        // A null element throws here, so AssociatedObject is never null afterwards.
        ArgumentNullException.ThrowIfNull(associatedObject, nameof(associatedObject));

        AssociatedObject = associatedObject;
    }

    /// <summary>
    /// Reference to the attached target object
    /// </summary>
    protected DependencyObject AssociatedObject { get; }

    /// <summary>
    /// <inheritdoc cref="Manager.DragEnter"/>
    /// </summary>
    public virtual void OnDragEnter(DragDropEventArgs args)
    {
        var sender = (args.DragSource as FrameworkElement)?.DataContext as IDataSender;
        var receiver = (args.DropTarget as FrameworkElement)?.DataContext as IDataReceiver;
        // This is also true when both data contexts are missing or are the same object; in that
        // case the method returns and Effect keeps its current value.
        if (ReferenceEquals(sender, receiver))
        {
            return;
        }

        // Move needs all three: the sender has data, a receiver exists, and the receiver accepts
        // the data. Any other case gives None.
        if (sender is {HasData: true} && receiver is not null &&
            receiver.CanReceiveData(new ReceiverData(sender.Data)))
        {
            args.Effect = DragDropEffect.Move;
        }
        else
        {
            args.Effect = DragDropEffect.None;
        }
    }

    /// <summary>
    /// <inheritdoc cref="Manager.DragLeave"/>
    /// </summary>
    public virtual void OnDragLeave(DragDropEventArgs args)
    {
    }

    /// <summary>
    /// <inheritdoc cref="Manager.DragOver"/>
    /// </summary>
    public virtual void OnDragOver(DragDropEventArgs args)
    {
    }

    /// <summary>
    /// <inheritdoc cref="Manager.DragDrop"/>
    /// </summary>
    public virtual void OnDropCompleted(DragDropEventArgs args)
    {
        var sender = (args.DragSource as FrameworkElement)?.DataContext as IDataSender;
        if (sender is not {HasData: true})
        {
            return;
        }

        var receiver = (args.DropTarget as FrameworkElement)?.DataContext as IDataReceiver;
        // The check runs again at drop time, so a receiver that rejects the data at that moment
        // receives nothing.
        if (receiver is null || !receiver.CanReceiveData(new ReceiverData(sender.Data)))
        {
            return;
        }

        receiver.ReceiveData(new ReceiverData(sender.Data));
    }


    /// <inheritdoc cref="IDisposable.Dispose"/>
    public virtual void Dispose()
    {
    }
}
