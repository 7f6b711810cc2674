/*
 * Attached properties that tie an element to surrounding scroll viewers. They disable the
 * scrollbars of the nearest ScrollViewer ancestor while the element is loaded, and turn
 * mouse-wheel input into vertical scrolling of a chosen or ancestor ScrollViewer. Others bring the
 * selected item into view, pin an element to the scroll offset through its margin, and translate
 * an element so it follows the viewport. Each change callback subscribes or unsubscribes events,
 * and the handlers then adjust offsets, margins or render transforms. Two static dictionaries
 * keyed by element hold per-element state: the margin to fall back to, and the ScrollChanged
 * handler so it can be removed again.
 */
using System;
using System.Collections.Generic;
using Cyravex.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyravex.Windows.Controls.TreeViews;

namespace Cyravex.Windows.Behaviors;

public class ScrollParentBehavior
{
    /// <summary>
    /// When true, the first ScrollViewer ancestor found on load gets both scrollbars disabled until
    /// the element unloads.
    /// </summary>
    public static readonly DependencyProperty DisableScrollParentProperty = DependencyProperty.RegisterAttached(
        "DisableScrollParent", typeof(bool), typeof(ScrollParentBehavior), new PropertyMetadata(false, OnDisableScrollParentPropertyChanged));
    /// <summary>
    /// When true, the element is shifted vertically inside its ancestor ScrollViewer on every
    /// scroll so that it stays within the visible area.
    /// </summary>
    public static readonly DependencyProperty MultiFlexiScrollProperty = DependencyProperty.RegisterAttached(
        "MultiFlexiScroll", typeof(bool), typeof(ScrollParentBehavior), new PropertyMetadata(false, OnMultiFlexiScrollPropertyChanged));
    /// <summary>
    /// Mouse-wheel input over the element scrolls this ScrollViewer instead.
    /// </summary>
    public static readonly DependencyProperty ScrollTargetProperty = DependencyProperty.RegisterAttached(
        "ScrollTarget", typeof(ScrollViewer), typeof(ScrollParentBehavior), new UIPropertyMetadata(OnScrollTargetPropertyChanged));
    /// <summary>
    /// When true, mouse-wheel input over the element scrolls the nearest ScrollViewer ancestor.
    /// </summary>
    public static readonly DependencyProperty SearchScrollViewerProperty = DependencyProperty.RegisterAttached(
        "SearchScrollViewer", typeof(bool), typeof(ScrollParentBehavior), new PropertyMetadata(OnSearchScrollViewerPropertyChanged));
    /// <summary>
    /// Handled only on ListBox, TreeViewItem and DataGrid; setting it on any other element throws.
    /// </summary>
    public static readonly DependencyProperty ScrollToSelectedItemProperty = DependencyProperty.RegisterAttached(
        "ScrollToSelectedItem", typeof(bool), typeof(ScrollParentBehavior), new PropertyMetadata(false, OnScrollToSelectedItemProperyChanged));
    /// <summary>
    /// The ScrollViewer whose scrolling moves the element through its margin.
    /// </summary>
    public static readonly DependencyProperty FixContentProperty = DependencyProperty.RegisterAttached(
        "FixContent", typeof(ScrollViewer), typeof(ScrollParentBehavior), new PropertyMetadata(null, OnFixContentPropertyChanged));

    
    /// <summary>
    /// Margin each FixContent element had when the property was set. It is used when a scroll
    /// reports no vertical change and a zero horizontal offset, and is removed on unload.
    /// </summary>
    private static readonly Dictionary<FrameworkElement, Thickness> FixContentMargin = new();

    /// <summary>
    /// The ScrollViewer and handler each MultiFlexiScroll element is subscribed to, kept so the
    /// exact delegate can be removed on unload or when the property turns off.
    /// </summary>
    private static readonly Dictionary<FrameworkElement, (ScrollViewer Viewer, ScrollChangedEventHandler Handler)> MultiFlexiScrollHandlers = new();

    private static void ChangeScrollParentBehavior(ScrollViewer target, ScrollBarVisibility horizontalScrollBarVisibility, ScrollBarVisibility verticalScrollBarVisibility)
    {
        if (null == target)
            return;

        target.HorizontalScrollBarVisibility = horizontalScrollBarVisibility;
        target.VerticalScrollBarVisibility = verticalScrollBarVisibility;
    }

    public static bool GetDisableScrollParent(DependencyObject obj)
    {
        return (bool)obj.GetValue(DisableScrollParentProperty);
    }

    public static ScrollViewer GetFixContent(DependencyObject obj)
    {
        return (ScrollViewer)obj.GetValue(FixContentProperty);
    }

    public static bool GetMultiFlexiScroll(DependencyObject obj)
    {
        return (bool)obj.GetValue(MultiFlexiScrollProperty);
    }
    public static ScrollViewer GetScrollTarget(DependencyObject obj)
    {
        return (ScrollViewer)obj.GetValue(ScrollTargetProperty);
    }
    public static bool GetScrollToSelectedItem(DependencyObject obj)
    {
        return (bool)obj.GetValue(ScrollToSelectedItemProperty);
    }
    public static bool GetSearchScrollViewer(DependencyObject obj)
    {
        return (bool)obj.GetValue(SearchScrollViewerProperty);
    }

    private static void OnDataGridSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is not DataGrid dataGrid) return;
        // A cleared selection has nothing to scroll to.
        if (dataGrid.SelectedItem == null) return;

        dataGrid.ScrollIntoView(dataGrid.SelectedItem);
    }

    private static void OnDisableScrollParentLoaded(FrameworkElement sourceElement)
    {
        var parentScrollViewer = sourceElement.TryFindParent<ScrollViewer>();
        if (null == parentScrollViewer)
            return;

        // The current visibilities are read before disabling, so the unloaded callback puts back
        // exactly what the ScrollViewer had, e.g. Auto and Visible, rather than a default.
        var horizontalScrollBarVisibility = parentScrollViewer.HorizontalScrollBarVisibility;
        var verticalScrollBarVisibility = parentScrollViewer.VerticalScrollBarVisibility;

        sourceElement.RegistControlEvent(FrameworkElement.UnloadedEvent, () => { ChangeScrollParentBehavior(parentScrollViewer, horizontalScrollBarVisibility, verticalScrollBarVisibility); });
        ChangeScrollParentBehavior(parentScrollViewer, ScrollBarVisibility.Disabled, ScrollBarVisibility.Disabled);
    }

    private static void OnDisableScrollParentPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
    {
        if (depObject is not FrameworkElement element)
            return;

        // Parsing the value's text yields false for null. Only a true value registers the loaded
        // callback.
        var parseable = bool.TryParse(args.NewValue?.ToString(), out var newValue);
        if (!parseable)
            return;

        if (newValue)
            element.RegistControlEvent(FrameworkElement.LoadedEvent, () => { OnDisableScrollParentLoaded(element); });
    }

    private static void OnFixContentPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
    {
        if (depObject is not FrameworkElement element)
            return;

        if (args.NewValue is not ScrollViewer scrollViewer)
            return;

        // Captures the margin as it is when the ScrollViewer is assigned, as the value
        // SetFixContentOnScroll falls back to.
        FixContentMargin.SetKeyValue(element, element.Margin);
        element.RegistControlEvent(FrameworkElement.UnloadedEvent, () => FixContentMargin.Remove(element));
        // Every scroll of that ScrollViewer recomputes the element's margin.
        scrollViewer.RegistControlEvent(ScrollViewer.ScrollChangedEvent.Name, (sender, e) => SetFixContentOnScroll(e as ScrollChangedEventArgs, element));
    }

    private static void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is not ListBox listBox) return;
        if (listBox.SelectedItem is null) return;

        // Exceptions from ScrollIntoView are caught and ignored.
        try
        {
            listBox.ScrollIntoView(listBox.SelectedItem);
        }
        catch (Exception)
        {
        }
    }

    private static void OnMultiFlexiScrolling(ScrollViewer scrollViewer, FrameworkElement frameworkElement)
    {
        ArgumentNullException.ThrowIfNull(scrollViewer);
        ArgumentNullException.ThrowIfNull(frameworkElement);

        // Clears the previous translation first, so each scroll computes from the element's
        // untransformed position rather than adding to the last shift.
        TranslateElement(frameworkElement, null);

        // An element shorter than the viewport moves down by the full vertical offset, so it stays
        // at the viewport's top. A taller one goes through TranslateGreaterElement.
        if (frameworkElement.ActualHeight < scrollViewer.ViewportHeight)
        {
            TranslateSmallerElement(scrollViewer, frameworkElement);
            return;
        }

        TranslateGreaterElement(scrollViewer, frameworkElement);
    }

    private static void OnMultiFlexiScrollPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
    {
        var frameworkElement = depObject as FrameworkElement;
        if (null == frameworkElement)
            return;

        // Every change first removes the handlers and any registration, so repeating true never
        // subscribes twice and false leaves nothing attached.
        frameworkElement.Loaded -= OnMultiFlexiScrollElementLoaded;
        frameworkElement.Unloaded -= OnMultiFlexiScrollElementUnloaded;
        DetachMultiFlexiScroll(frameworkElement);
        if (args.NewValue is not true)
            return;

        frameworkElement.Loaded += OnMultiFlexiScrollElementLoaded;
        frameworkElement.Unloaded += OnMultiFlexiScrollElementUnloaded;
        // Attaching right away covers an element already in the visual tree. Before load no
        // ScrollViewer ancestor is found, and the Loaded handler attaches instead.
        AttachMultiFlexiScroll(frameworkElement);
    }

    private static void OnMultiFlexiScrollElementLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement frameworkElement)
            AttachMultiFlexiScroll(frameworkElement);
    }

    private static void OnMultiFlexiScrollElementUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement frameworkElement)
            DetachMultiFlexiScroll(frameworkElement);
    }

    private static void AttachMultiFlexiScroll(FrameworkElement frameworkElement)
    {
        var scrollViewer = frameworkElement.TryFindParent<ScrollViewer>();
        if (null == scrollViewer)
            return;

        // Drops any earlier registration so the element is subscribed to at most one ScrollViewer,
        // e.g. after being reloaded under a different parent.
        DetachMultiFlexiScroll(frameworkElement);
        // The lambda captures the viewer and the element, ignores the event arguments, and
        // recomputes from the viewer's current offset.
        ScrollChangedEventHandler handler = (_, _) => OnMultiFlexiScrolling(scrollViewer, frameworkElement);
        scrollViewer.ScrollChanged += handler;
        MultiFlexiScrollHandlers[frameworkElement] = (scrollViewer, handler);
    }

    private static void DetachMultiFlexiScroll(FrameworkElement frameworkElement)
    {
        if (MultiFlexiScrollHandlers.Remove(frameworkElement, out var registration))
            registration.Viewer.ScrollChanged -= registration.Handler;
    }
    private static void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (sender is not FrameworkElement element)
            return;

        var scrollTarget = GetScrollTarget(element);
        if (null == scrollTarget)
            return;

        // Delta is positive when the wheel turns away from the user: +120 at offset 300 gives 180,
        // which scrolls up. The event is not marked handled, so it keeps routing.
        var offset = scrollTarget.VerticalOffset - e.Delta;
        scrollTarget.ScrollToVerticalOffset(offset);
    }
    private static void OnPreviewMouseWheelBySearchScrollViewer(object sender, MouseWheelEventArgs e)
    {
        // The search starts from the element that carries the property, not from the element under
        // the mouse.
        var scrollViewer = sender is FrameworkElement ? (sender as FrameworkElement).TryFindParent<ScrollViewer>() : null;
        if (null == scrollViewer)
            return;

        var offset = scrollViewer.VerticalOffset - e.Delta;
        scrollViewer.ScrollToVerticalOffset(offset);
    }

    private static void OnScrollTargetPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
    {
        if (depObj is not FrameworkElement element)
            return;

        // Only null/non-null transitions change the subscription. Replacing one ScrollViewer with
        // another keeps the single handler, which reads the current target on each wheel event.
        if (e.NewValue is not null && e.OldValue is null)
            element.PreviewMouseWheel += OnPreviewMouseWheel;
        else if (e.NewValue is null && e.OldValue is not null)
            element.PreviewMouseWheel -= OnPreviewMouseWheel;
    }

    private static void OnScrollToSelectedItemProperyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
    {
        // Dispatches on the runtime type and passes the change on, so each helper can compare the
        // old and new values.
        if (depObj is ListBox)
            RegistListBoxEvents(depObj as ListBox, e);
        else if (depObj is TreeViewItem)
            RegistTreeViewItemEvents(depObj as TreeViewItem, e);
        else if (depObj is DataGrid)
            RegistDataGridEvents(depObj as DataGrid, e);
        else if (depObj is SelectedTreeView)
            throw new Exception("user dependency property 'ScrollToSelectedItem' of control 'SelectedTreeView'");
        else throw new NotImplementedException("No implementation for depObj");
    }

    private static void OnSearchScrollViewerPropertyChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
    {
        if (depObj is not FrameworkElement element)
            return;

        var newValue = (bool)e.NewValue;
        var oldValue = (bool)e.OldValue;

        // Only a false-to-true or true-to-false change touches the subscription, so setting the
        // same value twice never doubles the handler.
        if (newValue && !oldValue)
            element.PreviewMouseWheel += OnPreviewMouseWheelBySearchScrollViewer;
        else if (!newValue && oldValue)
            element.PreviewMouseWheel -= OnPreviewMouseWheelBySearchScrollViewer;
    }

    private static void OnTreeViewItemSelectionChanged(object sender, RoutedEventArgs e)
    {
        if (sender is not TreeViewItem selectedItem) return;
        // Selected bubbles, so ancestor items' handlers also run with themselves as sender. Their
        // IsSelected is false, so only the item actually selected proceeds.
        if (!selectedItem.IsSelected) return;

        // Expands the item and every TreeViewItem above it before BringIntoView, so that every
        // TreeViewItem above the selected one is expanded.
        SetExpanderState(selectedItem, true);
        selectedItem.BringIntoView();
    }

    private static void RegistDataGridEvents(DataGrid dataGrid, DependencyPropertyChangedEventArgs args)
    {
        if (dataGrid is null) return;

        var newValue = (bool)args.NewValue;
        var oldValue = (bool)args.OldValue;

        // As with the other helpers, only an actual flip of the boolean adds or removes the
        // handler.
        if (newValue && !oldValue)
            dataGrid.SelectionChanged += OnDataGridSelectionChanged;
        else if (!newValue && oldValue)
            dataGrid.SelectionChanged -= OnDataGridSelectionChanged;
    }

    private static void RegistListBoxEvents(ListBox listBox, DependencyPropertyChangedEventArgs args)
    {
        if (listBox is null)
            return;

        var newValue = (bool)args.NewValue;
        var oldValue = (bool)args.OldValue;

        if (newValue && !oldValue)
            listBox.SelectionChanged += OnListBoxSelectionChanged;
        else if (!newValue && oldValue)
            listBox.SelectionChanged -= OnListBoxSelectionChanged;
    }

    private static void RegistTreeViewItemEvents(TreeViewItem treeViewItem, DependencyPropertyChangedEventArgs args)
    {
        if (treeViewItem is null) return;

        var newValue = (bool)args.NewValue;
        var oldValue = (bool)args.OldValue;

        if (newValue && !oldValue)
            treeViewItem.Selected += OnTreeViewItemSelectionChanged;
        else if (!newValue && oldValue)
            treeViewItem.Selected -= OnTreeViewItemSelectionChanged;
    }

    public static void SetDisableScrollParent(DependencyObject obj, bool value)
    {
        obj.SetValue(DisableScrollParentProperty, value);
    }

    /// <summary>
    /// Recurses upward through TreeViewItem ancestors, setting each to the same state, and stops
    /// when no further ancestor is found.
    /// </summary>
    private static void SetExpanderState(TreeViewItem? treeItem, bool expanderState)
    {
        if (null == treeItem)
            return;

        treeItem.IsExpanded = expanderState;
        SetExpanderState(treeItem.TryFindParent<TreeViewItem>(), expanderState);
    }

    public static void SetFixContent(DependencyObject obj, ScrollViewer? value)
    {
        obj.SetValue(FixContentProperty, value);
    }

    private static void SetFixContentOnScroll(ScrollChangedEventArgs args, FrameworkElement fixContent)
    {
        ArgumentNullException.ThrowIfNull(args);
        ArgumentNullException.ThrowIfNull(fixContent);

        // Works on a copy because Thickness is a struct; the change takes effect only when it is
        // assigned back below.
        var fixContentMargin = fixContent.Margin;

        // A vertical change takes priority: Top becomes the new vertical offset, e.g. scrolled to
        // 250 gives Top 250. The horizontal offset is used only when there was no vertical change.
        // The stored margin is used only when the vertical change and the horizontal offset are
        // both zero.
        if (0 > args.VerticalChange || 0 < args.VerticalChange)
            fixContentMargin.Top = args.VerticalOffset;
        else if (0 > args.HorizontalOffset || 0 < args.HorizontalOffset)
            fixContentMargin.Left = args.HorizontalOffset;
        else if (FixContentMargin.TryGetValue(fixContent, out var storedMargin))
            fixContentMargin = storedMargin;

        fixContent.Margin = fixContentMargin;
    }

    public static void SetMultiFlexiScroll(DependencyObject obj, bool value)
    {
        obj.SetValue(MultiFlexiScrollProperty, value);
    }
    public static void SetScrollTarget(DependencyObject obj, ScrollViewer? value)
    {
        obj.SetValue(ScrollTargetProperty, value);
    }
    public static void SetScrollToSelectedItem(DependencyObject obj, bool value)
    {
        obj.SetValue(ScrollToSelectedItemProperty, value);
    }
    public static void SetSearchScrollViewer(DependencyObject obj, bool value)
    {
        obj.SetValue(SearchScrollViewerProperty, value);
    }

    private static void TranslateElement(UIElement element, System.Windows.Media.Transform? transform)
    {
        // Invoke runs the change synchronously on the element's dispatcher thread. UpdateLayout
        // then forces a layout pass before the method returns.
        element.Dispatcher.Invoke(() =>
        {
            element.RenderTransform = transform;
            element.UpdateLayout();
        });
    }
    private static void TranslateGreaterElement(ScrollViewer scrollViewer, FrameworkElement frameworkElement)
    {
        // Distance from the content's top to the viewport's bottom edge.
        var viewportFromStart = scrollViewer.VerticalOffset + scrollViewer.ViewportHeight;

        // An element reaching past the viewport's bottom edge stays untransformed.
        if (frameworkElement.ActualHeight > viewportFromStart) return;

        // Moves the element's bottom edge onto the viewport's bottom. For example, offset 300 and
        // viewport 400 give 700, so an element 600 tall is shifted down 100.
        var translationY = viewportFromStart - frameworkElement.ActualHeight;
        TranslateElement(frameworkElement, new System.Windows.Media.TranslateTransform(0, translationY));
    }
    private static void TranslateSmallerElement(ScrollViewer scrollViewer, FrameworkElement frameworkElement)
    {
        // An offset of 120 shifts the element down 120, keeping its top at the viewport's top.
        TranslateElement(frameworkElement, new System.Windows.Media.TranslateTransform(0, scrollViewer.VerticalOffset));
    }
}
