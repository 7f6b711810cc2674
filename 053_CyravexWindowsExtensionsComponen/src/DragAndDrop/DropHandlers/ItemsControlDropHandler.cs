using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using C1.WPF;
using Cyravex.Collections;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.ValueObjects;
using CoreDragAndDrop = Cyravex.DragAndDrop;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;

/// <summary>
/// Drag and drop target handler for items controls
/// </summary>
public abstract class ItemsControlDropHandler<T> : DropHandler<T> where T : ItemsControl
{
    /// <summary>
    /// Internal limitation on max mouse distance to indicator
    /// </summary>
    private const double MinDistance = 15;

    /// <summary>
    /// Public Constructor
    /// </summary>
    protected ItemsControlDropHandler(T itemsControl) : base(itemsControl)
    {
    }

    /// <summary>
    /// Handles the activation of drop indicators
    /// </summary>
    /// <param name="realtiveMousePosition">The position to compare the indicators with</param>
    protected void ActivateDropIndicator(System.Windows.Point realtiveMousePosition)
    {
        // Every indicator is disabled first, so at most one is enabled after each drag over.
        var dropIndicators = GetDropIndicators(indicator => indicator.Position != DropIndicatorPositions.None)
            .ToList();

        DisableDropIndicators(dropIndicators);

        DropIndicator? closest = null;
        foreach (var indicator in dropIndicators)
        {
            if (GetDistanceOnMouse(indicator, AssociatedObject, realtiveMousePosition) > MinDistance)
            {
                continue;
            }

            // The first indicator within range wins, not the nearest; their order in the visual
            // tree decides ties.
            if (closest is not null)
            {
                continue;
            }

            closest = indicator;
        }

        if (closest is not null)
        {
            closest.IsEnabled = true;
        }
    }

    /// <summary>
    /// Check whether the current hit visual tree is compatible with the senders data
    /// </summary>
    protected virtual ReceiverData CalculateReceiverData<TControl>(
        DragDropEventArgs args,
        object senderData) where TControl : Control
    {
        var activeIndicator =
            GetDropIndicators(indicator => indicator.IsEnabled).FirstOrDefault();
        var position = CoreDragAndDrop.InsertPositions.Undefined;
        var targetPosition = args.GetPosition(AssociatedObject);

        //Use drop indicators
        if (activeIndicator is not null)
        {
            // An enabled indicator gives both the insert position and the target item, taken from
            // its enclosing item control.
            position = DragAndDropHelper.GetInsertPosition(activeIndicator);
            return new ReceiverData(
                (activeIndicator.TryFindParent<TControl>() as FrameworkElement)?.DataContext,
                position,
                (targetPosition.X, targetPosition.Y),
                senderData);
        }

        // Use default approach
        var hitResult = VisualTreeHelper.HitTest(AssociatedObject, targetPosition);
        var targetItem = (hitResult.VisualHit.TryFindParent<TControl>() as FrameworkElement)?
            .DataContext;
        return new ReceiverData(
            targetItem,
            position,
            (targetPosition.X, targetPosition.Y),
            senderData);
    }

    /// <summary>
    /// Disables all provided <see cref="DropIndicator"/>
    /// </summary>
    protected void DisableDropIndicators(IEnumerable<DropIndicator> dropIndicators)
    {
        dropIndicators.ForEach(item => item.IsEnabled = false);
    }

    /// <summary>
    /// Gets the closest distance to an associated objects child
    /// </summary>
    /// <param name="element">The target element</param>
    /// <param name="relativTo">The reference element within the visual tree</param>
    /// <param name="mousePosition">The position of the mouse</param>
    private static double GetDistanceOnMouse(FrameworkElement element, UIElement relativTo,
        System.Windows.Point mousePosition)
    {
        // The distance is measured to the element's diagonal, from its top-left to its
        // bottom-right corner, not to its bounding box.
        var start = element.TranslatePoint(default, relativTo);
        var end = new System.Windows.Point(start.X + element.ActualWidth, start.Y + element.ActualHeight);

        var i = new LineSegment2D(start, end);
        return i.DistanceTo(mousePosition);
    }

    /// <summary>
    /// Simplifies a way to get all drop indicators in the <see cref="DropHandler{T}.AssociatedObject"/> visual tree
    /// </summary>
    protected IEnumerable<DropIndicator> GetDropIndicators(Func<DropIndicator, bool>? predicate = null)
    {
        predicate ??= indicator => true;

        return AssociatedObject.FindChildren<DropIndicator>().Where(indicator => predicate(indicator));
    }

    /// <inheritdoc />
    public override void OnDragLeave(DragDropEventArgs args)
    {
        // Clears every indicator, including those with position None, so nothing stays highlighted
        // after the pointer leaves.
        GetDropIndicators()
            .ForEach(indicator => indicator.IsEnabled = false);
    }

    /// <inheritdoc />
    public override void OnDragOver(DragDropEventArgs args)
    {
        var mousePosition = args.GetPosition(AssociatedObject);
        ActivateDropIndicator(mousePosition);
    }
}
