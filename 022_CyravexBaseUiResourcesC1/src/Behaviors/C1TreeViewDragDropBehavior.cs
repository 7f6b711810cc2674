/*
 * Attached properties that turn a C1TreeView into a drag-and-drop target. DropCommand decides
 * whether and how an item dropped onto another item is handled, and an optional DropMark element
 * is shown on the drag canvas to mark the insertion point. Setting DropCommand creates or reuses
 * one behavior instance per tree view, kept in a static map, and that instance handles DragOver,
 * DragDrop and Unloaded. During DragOver the drop arguments are built from the source and target
 * items' data contexts and the pointer's height within the target, and the effect becomes Move
 * only if the command's CanExecute accepts them. DragDrop runs Execute only when that Move effect
 * was set.
 */
using C1.WPF;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Base.UiResources.C1.Behaviors;

public class C1TreeViewDragDropBehavior
{
    /// <summary>
    /// One behavior per tree view; CleanUp removes the entry, so an unloaded tree view has no entry
    /// here until it loads again.
    /// </summary>
    private static readonly Dictionary<C1TreeView, C1TreeViewDragDropBehavior> Instances = new();
    private C1TreeView? _treeView;

    public static readonly DependencyProperty DropCommandProperty = DependencyProperty.RegisterAttached(
        "DropCommand", typeof(ICommand), typeof(C1TreeViewDragDropBehavior),
        new PropertyMetadata(null, (d, e) => OnDropCommandPropertyChanged(d, e)));

    public static readonly DependencyProperty DropMarkProperty = DependencyProperty.RegisterAttached("DropMark",
        typeof(FrameworkElement), typeof(C1TreeViewDragDropBehavior),
        new PropertyMetadata(null, (d, e) => OnDropMarkPropertyChanged(d, e)));

    private static void OnCommandChanged(DependencyObject d)
    {
        if (d is not C1TreeView treeView)
        {
            return;
        }

        // Calling CleanUp before Initialize keeps each event handler attached once, however often
        // DropCommand changes. Initialize then puts the instance back into the map that CleanUp
        // just cleared.
        C1TreeViewDragDropBehavior behavior = GetAttachedBehavior(treeView);
        behavior.CleanUp(treeView);
        behavior.Initialize(treeView);
    }

    private void CleanUp(C1TreeView treeView)
    {
        if (Instances.ContainsKey(treeView))
        {
            Instances.Remove(treeView);
        }

        treeView.Unloaded -= OnUnloaded;
        treeView.DragOver -= OnDragOver;
        treeView.DragDrop -= OnDrop;
    }

    private static C1TreeViewDragDropBehavior GetAttachedBehavior(C1TreeView treeView)
    {
        if (!Instances.ContainsKey(treeView))
        {
            Instances[treeView] = new C1TreeViewDragDropBehavior {_treeView = treeView};
        }

        return Instances[treeView];
    }

    public static ICommand? GetDropCommand(DependencyObject obj)
    {
        return (ICommand?)obj.GetValue(DropCommandProperty);
    }

    private static void OnDropCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        OnCommandChanged(d);
    }

    public static void SetDropCommand(DependencyObject obj, ICommand? value)
    {
        obj.SetValue(DropCommandProperty, value);
    }

    public static FrameworkElement? GetDropMark(DependencyObject obj)
    {
        return (FrameworkElement?) obj.GetValue(DropMarkProperty);
    }

    private static void OnDropMarkPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    public static void SetDropMark(DependencyObject obj, FrameworkElement? value)
    {
        obj.SetValue(DropMarkProperty, value);
    }

    private void Initialize(C1TreeView treeView)
    {
        _treeView = treeView;
        Instances[treeView] = this;

        _treeView.Unloaded += OnUnloaded;
        _treeView.DragOver += OnDragOver;
        _treeView.DragDrop += OnDrop;
    }

    private void OnDragOver(object? sender, DragDropEventArgs e)
    {
        if (sender is not C1DragDropManager dragDropManager)
        {
            throw new ArgumentException("source is not a C1DragDropManager.");
        }

        // The manager's own source and target markers are hidden, so only the DropMark, if one is
        // set, shows where the item will land.
        dragDropManager.TargetMarker.Visibility = Visibility.Hidden;
        dragDropManager.SourceMarker.Visibility = Visibility.Hidden;
        FrameworkElement? dropMark = GetDropMark(_treeView!);

        if (dropMark != null)
        {
            // The mark is added to the manager's canvas only on first use; once it has a parent,
            // the same element is reused on later drags.
            if (dropMark.Parent == null)
            {
                dragDropManager.Canvas.Children.Add(dropMark);
            }

            dropMark.DataContext = GetDropArguments(e);
            // The mark stays hidden unless SetDropMarkPosition finds a node under the pointer, so
            // it disappears over empty space.
            dropMark.Visibility = Visibility.Hidden;
        }

        // The effect stays None unless the checks below pass; OnDrop reads this effect and does
        // nothing without Move.
        e.Effect = DragDropEffect.None;

        if (dropMark != null)
        {
            SetDropMarkPosition(e, dragDropManager, dropMark);
        }

        if (!IsValidDrop(e))
        {
            return;
        }

        e.Effect = DragDropEffect.Move;
    }

    private void SetDropMarkPosition(DragDropEventArgs e,
        C1DragDropManager dragDropManager, FrameworkElement dropMark)
    {
        C1TreeViewItem? target = _treeView!.GetNode(e.GetPosition(null));
        if (target == null)
        {
            return;
        }

        System.Windows.Point thisRatio = new System.Windows.Point(0, 0);
        Point convertedLeftTopPoint = target.C1TransformToVisual(dragDropManager.Canvas).Transform(thisRatio);
        Point positionVsTreeViewItemLeftTop = e.GetPosition(target);

        // The mark sits on the item's top edge, or on its bottom edge when the pointer is in the
        // lower half. For a 20-high item, Y 12 moves it down by 20.
        if (positionVsTreeViewItemLeftTop.Y > target.RenderSize.Height / 2)
        {
            convertedLeftTopPoint.Y += target.RenderSize.Height;
        }

        dropMark.SetValue(Canvas.LeftProperty, convertedLeftTopPoint.X);
        dropMark.SetValue(Canvas.TopProperty, convertedLeftTopPoint.Y);

        dropMark.Visibility = Visibility.Visible;
    }

    private DropArguments? GetDropArguments(DragDropEventArgs e)
    {
        C1TreeViewItem? target = _treeView!.GetNode(e.GetPosition(null));
        if (e.DragSource is not C1TreeViewItem source)
        {
            return null;
        }

        // The result is null when the pointer is over no node or over the dragged item itself, and
        // IsValidDrop then rejects the drop.
        if (target == null || Equals(source, target))
        {
            return null;
        }

        object? targetBrowserNodeViewModel = target.DataContext;
        object? sourceBrowserNodeViewModel = source.DataContext;

        if (sourceBrowserNodeViewModel == null || targetBrowserNodeViewModel == null)
        {
            return null;
        }

        InsertPositions insertPosition = GetInsertPosition(e, target);

        return new DropArguments(sourceBrowserNodeViewModel, targetBrowserNodeViewModel, insertPosition);
    }

    private static InsertPositions GetInsertPosition(DragDropEventArgs e, C1TreeViewItem target)
    {
        double positionVsTreeViewItemLeftTop = e.GetPosition(target).Y;
        double renderSize = target.RenderSize.Height;

        // The top fifth inserts before, the bottom fifth after, and the rest inside. For a 20-high
        // item, Y 3 gives Before, Y 10 Inside and Y 17 After, while exactly 4 or 16 falls through
        // to Inside.
        if (positionVsTreeViewItemLeftTop < renderSize / 5)
        {
            return InsertPositions.Before;
        }

        if (positionVsTreeViewItemLeftTop > renderSize / 5 * 4)
        {
            return InsertPositions.After;
        }

        return InsertPositions.Inside;
    }

    private bool IsValidDrop(DragDropEventArgs e)
    {
        DropArguments? dropArguments = GetDropArguments(e);
        ICommand? dropCommand = GetDropCommand(_treeView!);

        if (dropCommand == null)
        {
            // Without a bound command, no drop is allowed.
            return false;
        }

        return dropArguments != null && dropCommand.CanExecute(dropArguments);
    }

    private void OnDrop(object? source, DragDropEventArgs e)
    {
        if (e.Effect != DragDropEffect.Move)
        {
            return;
        }

        // The arguments are rebuilt from the drop position rather than taken from the last
        // DragOver.
        DropArguments? dropArguments = GetDropArguments(e);
        if (dropArguments == null)
        {
            return;
        }

        ICommand? dropCommand = GetDropCommand(_treeView!);

        if (dropCommand == null)
        {
            return;
        }

        dropCommand.Execute(dropArguments);
    }

    private void OnUnloaded(object? sender, RoutedEventArgs e)
    {
        CleanUp(_treeView!);
        // Re-attach on the next Loaded, since CleanUp removed this instance from the map and
        // detached its handlers.
        _treeView!.Loaded += OnLoaded;
    }

    private void OnLoaded(object? sender, RoutedEventArgs e)
    {
        // OnCommandChanged finds no map entry after CleanUp, so a new behavior instance is created
        // for the reloaded tree view.
        _treeView!.Loaded -= OnLoaded;
        OnCommandChanged(_treeView);
    }
}
