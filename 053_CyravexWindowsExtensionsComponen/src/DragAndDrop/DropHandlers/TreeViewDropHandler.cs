using System.Windows;
using System.Windows.Controls;
using C1.WPF;
using Cyravex.Windows.DragAndDrop;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;

/// <summary>
/// Drop target handler of a tree view: the receiver is asked with the tree item under the mouse (or the item
/// of the active drop indicator) and the insert position.
/// </summary>
internal class TreeViewDropHandler : ItemsControlDropHandler<TreeView>
{
    public TreeViewDropHandler(TreeView treeView) : base(treeView)
    {
    }

    /// <summary>
    /// Empty on purpose: OnDragOver decides the effect with the position known.
    /// </summary>
    public override void OnDragEnter(DragDropEventArgs args)
    {
    }

    public override void OnDragOver(DragDropEventArgs args)
    {
        base.OnDragOver(args);

        if (((args.DragSource as FrameworkElement)?.DataContext as IDataSender) is not {HasData: true} sender ||
            ((args.DropTarget as FrameworkElement)?.DataContext as IDataReceiver) is not { } receiver)
        {
            return;
        }

        var data = CalculateReceiverData<TreeViewItem>(args, sender.Data);
        args.Effect = receiver.CanReceiveData(data) ? DragDropEffect.Move : DragDropEffect.None;
    }

    public override void OnDropCompleted(DragDropEventArgs args)
    {
        if (((args.DragSource as FrameworkElement)?.DataContext as IDataSender) is not {HasData: true} sender ||
            ((args.DropTarget as FrameworkElement)?.DataContext as IDataReceiver) is not { } receiver)
        {
            return;
        }

        receiver.ReceiveData(CalculateReceiverData<TreeViewItem>(args, sender.Data));
    }
}
