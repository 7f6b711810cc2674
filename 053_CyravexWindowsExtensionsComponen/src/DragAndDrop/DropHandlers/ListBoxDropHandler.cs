/*
 * Drop target handler for a ListBox. On each drag over, the base class first enables the drop
 * indicator nearest the mouse. This class then builds ReceiverData for a ListBoxItem and sets the
 * effect from CanReceiveData. On drop it builds the same data and passes it straight to
 * ReceiveData. Coordinates in that data are relative to the items Grid, not the list box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF;
using Cyravex.Windows.DragAndDrop;
using CoreDragAndDrop = Cyravex.DragAndDrop;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;

internal class ListBoxDropHandler : ItemsControlDropHandler<ListBox>
{
    public ListBoxDropHandler(ListBox listBox) : base(listBox)
    {
    }

    /// <summary>
    /// Matches the base calculation, except the reported point is measured against the Grid inside
    /// the ItemsPresenter.
    /// </summary>
    protected override ReceiverData CalculateReceiverData<TControl>(
        DragDropEventArgs args,
        object senderData)
    {
        var activeIndicator =
            GetDropIndicators(indicator => indicator.IsEnabled).FirstOrDefault();
        var position = CoreDragAndDrop.InsertPositions.Undefined;
        var targetPosition = args.GetPosition(AssociatedObject);
        // Depth-first search: first for an ItemsPresenter under the list box, then for the first
        // Grid inside it.
        var itemsGrid = GetFirstVisualChild<Grid>(GetFirstVisualChild<ItemsPresenter>(AssociatedObject)!);
        var itemsPosition = args.GetPosition(itemsGrid);

        //Use drop indicators
        if (activeIndicator is not null)
        {
            position = DragAndDropHelper.GetInsertPosition(activeIndicator);
            return new ReceiverData(
                (activeIndicator.TryFindParent<TControl>() as FrameworkElement)?.DataContext,
                position,
                (itemsPosition.X, itemsPosition.Y),
                senderData);
        }

        // Use default approach
        var hitResult = VisualTreeHelper.HitTest(AssociatedObject, targetPosition);
        // With no indicator enabled, a hit test at the mouse picks the item under it, and the
        // position stays Undefined.
        var targetItem = (hitResult.VisualHit.TryFindParent<TControl>() as FrameworkElement)?
            .DataContext;
        return new ReceiverData(
            targetItem,
            position,
            (itemsPosition.X, itemsPosition.Y),
            senderData);
    }

    /// <summary>
    /// Gets the first (visual child) of the given type.
    /// </summary>
    /// <typeparam name="T">Visual element type</typeparam>
    /// <param name="parent">Visual element to "search" in</param>
    /// <returns>Matching visual element child (or default if not found)</returns>
    private static T? GetFirstVisualChild<T>(DependencyObject parent) where T : Visual
    {
        T? child = null;

        var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
        // Children are checked in order, and each child's subtree is searched before its next
        // sibling. For example, if child 0 is not a T and holds none, child 1 is tried next; if
        // nothing matches, the result is null.
        for (var i = 0; i < numVisuals; i++)
        {
            var v = (Visual) VisualTreeHelper.GetChild(parent, i);
            child = v as T;
            if (child is null)
            {
                child = GetFirstVisualChild<T>(v);
            }

            if (child is not null)
            {
                break;
            }
        }

        return child;
    }


    /// <summary>
    /// Left empty, so the base entry check never runs; the effect is set on every drag over
    /// instead.
    /// </summary>
    public override void OnDragEnter(DragDropEventArgs args)
    {
    }

    public override void OnDragOver(DragDropEventArgs args)
    {
        // This must run first, because CalculateReceiverData reads whichever indicator the base
        // call just enabled.
        base.OnDragOver(args);

        if (((args.DragSource as FrameworkElement)?.DataContext as IDataSender) is not {HasData: true} sender)
        {
            return;
        }

        if (((args.DropTarget as FrameworkElement)?.DataContext as IDataReceiver) is not { } receiver)
        {
            return;
        }

        var data = CalculateReceiverData<ListBoxItem>(args, sender.Data);
        args.Effect = receiver.CanReceiveData(data) ? DragDropEffect.Move : DragDropEffect.None;
    }

    public override void OnDropCompleted(DragDropEventArgs args)
    {
        if (((args.DragSource as FrameworkElement)?.DataContext as IDataSender) is not {HasData: true} sender)
        {
            return;
        }

        if (((args.DropTarget as FrameworkElement)?.DataContext as IDataReceiver) is not { } receiver)
        {
            return;
        }

        var data = CalculateReceiverData<ListBoxItem>(args, sender.Data);
        receiver.ReceiveData(data);
    }
}
