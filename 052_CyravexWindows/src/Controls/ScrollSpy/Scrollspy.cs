/*
 * Keeps a table of contents of SpyItem radio buttons in step with scrolling. Each ScrollChanged of
 * the templated ScrollViewer collects the SpyItems beneath it and orders them by where their
 * targets sit. It then checks the item whose section has come into view, using a different search
 * for each scroll direction. When a click on a SpyItem causes the scroll, that item is flagged,
 * and the scroll is skipped once so the clicked item stays checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Collections;

namespace Cyravex.Windows.Controls.ScrollSpy;

public class ScrollSpy : ContentControl
{
    /// <summary>
    /// Margin added to a target's top Y: a section counts as visible only when its top plus this
    /// margin lies above the viewport's bottom.
    /// </summary>
    private const int MinVisibleSpyItemHeight = 40;
    private const string ScrollSpyScrollViewer = "ScrollSpy_ScrollViewer";

    public static readonly DependencyProperty TableOfContentsPositionProperty;

    public static readonly DependencyProperty TableOfContentsProperty;

    static ScrollSpy()
    {
        // Defaults to Dock.Right, binds two-way by default and remeasures on change.
        TableOfContentsPositionProperty = DependencyProperty.Register("TableOfContentsPosition", typeof(Dock), typeof(ScrollSpy),
            new FrameworkPropertyMetadata(Dock.Right, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        TableOfContentsProperty = DependencyProperty.Register("TableOfContents", typeof(object), typeof(ScrollSpy),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.AffectsMeasure));
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ScrollSpy), new FrameworkPropertyMetadata(typeof(ScrollSpy)));
    }

    public object TableOfContents
    {
        get => GetValue(TableOfContentsProperty);
        set => SetValue(TableOfContentsProperty, value);
    }

    public Dock TableOfContentsPosition
    {
        get => (Dock)GetValue(TableOfContentsPositionProperty);
        set => SetValue(TableOfContentsPositionProperty, value);
    }

    /// <summary>
    /// Throws when the named template part is missing or has the wrong type, so an incomplete
    /// template fails at OnApplyTemplate.
    /// </summary>
    private T GetTemplateChild<T>(string childName)
        where T : FrameworkElement
    {
        if (GetTemplateChild(childName) is not T templatedParent)
        {
            throw new Exception($"The template of {GetType()} need a {typeof(T)} with name '{childName}'.");
        }

        return templatedParent;
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        var sv = GetTemplateChild<ScrollViewer>(ScrollSpyScrollViewer);
        if (sv == null)
        {
            return;
        }

        sv.RegistControlEvent(ScrollViewer.ScrollChangedEvent.Name, (_, args) => OnScrollChanged(_, args as ScrollChangedEventArgs), true);
    }

    private void OnScrollChanged(object sender, ScrollChangedEventArgs args)
    {
        if (sender is not ScrollViewer scrollViewer)
        {
            return;
        }

        // Indexes in the direction methods follow the sorted target order, not the visual-tree
        // order.
        var spyItems = scrollViewer.FindChildren<SpyItem>().ToList();
        spyItems = SortItems(spyItems);

        // A flagged item means this scroll came from a click on it; clearing the flag and
        // returning keeps that item checked.
        if (spyItems.Any(item => item.SpyItemScroll))
        {
            spyItems.Where(item => item.SpyItemScroll).ForEach(item => item.SpyItemScroll = false);
            return;
        }

        if (args == null)
        {
            return;
        }

        if (args.VerticalChange > 0)
        {
            ScrollDown(scrollViewer, spyItems);
        }
        else if (args.VerticalChange < 0)
        {
            ScrollUp(scrollViewer, spyItems);
        }
        else
        {
            // A zero vertical change, such as the first layout, only makes sure that some item is
            // checked.
            ScrollInit(spyItems);
        }
    }

    private void ScrollDown(ScrollViewer scrollViewer, List<SpyItem> spyItems)
    {
        ArgumentNullException.ThrowIfNull(scrollViewer, nameof(scrollViewer));

        // Tests from the lowest section upward. Example: with a viewport 500 high, a target at Y
        // 470 gives 510 and is skipped, while one at Y 300 gives 340 and qualifies.
        spyItems.Reverse(); //first test lowest child
        for (var i = 0; i < spyItems.Count; i++)
        {
            var spyItem = spyItems[i];

            var spyItemBottomY = spyItem.GetTargetRelativPoint(scrollViewer).Y + MinVisibleSpyItemHeight;
            var scrollViewerBottomY = scrollViewer.ViewportHeight;

            if (spyItemBottomY < scrollViewerBottomY)
            {
                // The item qualifies only when the next entry in reversed order, the section just
                // above it, is checked; the final entry compares with itself.
                if (spyItems[spyItems.Count == (i + 1) ? i : (i + 1)].IsCheckedInternal)
                {
                    spyItem.IsCheckedInternal = true;

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when an item is already checked or the list is empty.
    /// </summary>
    private static void ScrollInit(IList<SpyItem> spyItems)
    {
        if (spyItems.Any(item => item.IsCheckedInternal))
        {
            return;
        }

        var firstSpyItem = spyItems.FirstOrDefault();
        if (firstSpyItem == null)
        {
            return;
        }

        firstSpyItem.IsCheckedInternal = true;
    }

    private void ScrollUp(ScrollViewer scrollViewer, IList<SpyItem> spyItems)
    {
        ArgumentNullException.ThrowIfNull(scrollViewer, nameof(scrollViewer));

        var scrollViewerBottomY = scrollViewer.ViewportHeight;
        for (var i = 0; i < spyItems.Count; i++)
        {
            var spyItem = spyItems[i];

            var spyItemTopY = spyItem.GetTargetRelativPoint(scrollViewer).Y;

            // Skips items whose target top is above the viewport or at or below its bottom.
            if (!(spyItemTopY < scrollViewerBottomY) || spyItemTopY < 0)
            {
                continue;
            }

            // The item below, or the item itself when it is last, must be the checked one, so
            // selection climbs one section at a time.
            if (!spyItems[spyItems.Count == (i + 1) ? i : (i + 1)].IsCheckedInternal)
            {
                continue;
            }

            var spyItemBottomY = spyItem.GetTargetRelativPoint(scrollViewer).Y + MinVisibleSpyItemHeight;
            if (spyItemBottomY < scrollViewerBottomY)
            {
                spyItem.IsCheckedInternal = true;

                return;
            }
        }

        // Fallback when nothing moved: if the checked section's top plus the margin has reached
        // the viewport bottom, selection steps back one item; index 0 stays put.
        var checkedSpyItem = spyItems.FirstOrDefault(item => item.IsCheckedInternal);
        if (checkedSpyItem == null)
        {
            return;
        }

        var checkedSpyItemBottomY = checkedSpyItem.GetTargetRelativPoint(scrollViewer).Y + MinVisibleSpyItemHeight;
        if (checkedSpyItemBottomY < scrollViewerBottomY)
        {
            return;
        }

        var checkedSpyItemIndex = spyItems.IndexOf(checkedSpyItem);
        spyItems[checkedSpyItemIndex <= 0 ? checkedSpyItemIndex : (checkedSpyItemIndex - 1)].IsCheckedInternal = true;
    }

    /// <summary>
    /// Orders items by their targets' index among the children of the first target's DockPanel
    /// parent. If there is no such DockPanel or the list is empty, the input order is kept.
    /// Example: targets at child indexes 4, 0 and 2 come back in the order 0, 2, 4.
    /// </summary>
    private static List<SpyItem> SortItems(List<SpyItem> spyItems)
    {
        // Createt DS to store relation between SpyItems and Targets
        var itemsWithTarget = spyItems.ToDictionary(item => item, item => item.Target);

        var panel = itemsWithTarget.FirstOrDefault().Value?.Parent as DockPanel;
        if (panel == null)
        {
            return spyItems;
        }

        var orderedItemsWithTarget = new Dictionary<int, SpyItem>();

        // Calculate Index from target in parent.
        foreach (var (spyItem, target) in itemsWithTarget)
        {
            // The child index is the sort key, so a target missing from the panel or shared by two
            // items throws.
            var index = panel.Children.IndexOf(target);
            if (-1 == index)
            {
                throw new Exception($"Spy item with content '{spyItem?.Content}' has no or invalid target.");
            }

            if (orderedItemsWithTarget.ContainsKey(index))
            {
                throw new Exception("There are several spy items with the same target. (Target: " + target.Name + ")");
            }

            orderedItemsWithTarget.Add(index, spyItem);
        }

        return orderedItemsWithTarget.OrderBy(item => item.Key).Select(item => item.Value).ToList();
    }
}
