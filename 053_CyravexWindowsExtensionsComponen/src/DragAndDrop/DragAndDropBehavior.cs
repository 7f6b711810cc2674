using C1.WPF;
using Cyravex.Windows.DragAndDrop;
using Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DragHandlers;
using Cyravex.Windows.Extensions.ComponentOne.DragAndDrop.DropHandlers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Shapes;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop;

/// <summary>
/// Behavior container for drag and drop
/// </summary>
public class DragAndDropBehavior : Behavior<FrameworkElement>
{
    /// <summary>
    /// The <see cref="Manager"/> enables C1DragDrop across multiple controls
    /// </summary>
    private static readonly C1DragDropManager Manager = new();

    /// <summary>
    /// The <see cref="DependencyProperty"/> DragPresenter exposes a visual representation during drag
    /// </summary>
    public static readonly DependencyProperty DragPresenterProperty =
        DependencyProperty.RegisterAttached(
            "DragPresenter",
            typeof(FrameworkElement),
            typeof(DragAndDropBehavior),
            new PropertyMetadata(null));

    /// <summary>
    /// The <see cref="DependencyProperty"/> DragSourceStyle exposes a style for formatting the selected drag element
    /// </summary>
    public static readonly DependencyProperty DragSourceStyleProperty =
        DependencyProperty.RegisterAttached(
            "DragSourceStyle",
            typeof(FrameworkElement),
            typeof(DragAndDropBehavior),
            new PropertyMetadata(null));

    /// <summary>
    /// The <see cref="DependencyProperty"/> CenterDragPresenterOnMouse indicates whether the drag representation should be centered below the mouse, or in its normal position
    /// </summary>
    public static readonly DependencyProperty CenterDragPresenterOnMouseProperty =
        DependencyProperty.RegisterAttached(
            "CenterDragPresenterOnMouse",
            typeof(bool),
            typeof(DragAndDropBehavior),
            new PropertyMetadata(true));

    /// <summary>
    /// The <see cref="DependencyProperty"/> <see cref="DropHandler"/> exposes an override for <see cref="DropHandlerFactory"/>
    /// </summary>
    public static readonly DependencyProperty DropHandlerProperty =
        DependencyProperty.RegisterAttached(
            nameof(DropHandler),
            typeof(DropHandler),
            typeof(DragAndDropBehavior),
            new PropertyMetadata(null));

    /// <summary>
    /// The <see cref="DependencyProperty"/> <see cref="DragHandler"/> exposes an override for <see cref="DragHandlerFactory"/>
    /// </summary>
    public static readonly DependencyProperty DragHandlerProperty =
        DependencyProperty.RegisterAttached(
            nameof(DragHandler),
            typeof(DragHandler),
            typeof(DragAndDropBehavior),
            new PropertyMetadata(null));

    /// <summary>
    /// These stay null until the matching Register method succeeds, so the event handlers are only
    /// subscribed once they are set.
    /// </summary>
    private DropHandler _dropHandler = null!;
    private DragHandler _dragHandler = null!;

    /// <summary>
    /// Throws for any non-interface T; otherwise reports whether the data context implements T,
    /// which decides whether the element takes part at all.
    /// </summary>
    private bool CheckAbilityForDragAndDrop<T>(object? dataContext)
    {
        if (!typeof(T).IsInterface)
        {
            throw new ArgumentException(
                "For the drag and drop process only interfaces of the type 'IDataSender' or 'IDataReceiver' may be used.");
        }

        return dataContext is T;
    }

    /// <summary>
    /// A presenter set through the DragPresenter property gets the drag source's data context;
    /// otherwise a 15 by 10 dashed rectangle is used.
    /// </summary>
    private FrameworkElement CreateDragPresenter(DependencyObject owner, object? dataContext)
    {
        ArgumentNullException.ThrowIfNull(owner, nameof(owner));

        // The attached property is read from the behavior itself, not from the associated element.
        var presenter = GetDragPresenter(this);

        if (presenter is null)
        {
            var rect = new Rectangle {Height = 10.0, Width = 15.0};
            rect.Fill = Brushes.Transparent;
            rect.Stroke = Brushes.Black;
            rect.StrokeThickness = 2.0;
            rect.StrokeDashArray = new DoubleCollection {1.0};
            presenter = rect;
        }
        else
        {
            presenter.DataContext = dataContext;
        }

        return presenter;
    }

    /// <summary>
    /// Gets the <see cref="DependencyProperty"/> CenterDragPresenterOnMouse value for the attached property
    /// </summary>
    public static bool GetCenterDragPresenterOnMouse(DependencyObject obj)
    {
        return (bool) obj.GetValue(CenterDragPresenterOnMouseProperty);
    }

    /// <summary>
    /// Gets the <see cref="DependencyProperty"/> <see cref="DragHandler"/> value for the attached property
    /// </summary>
    public static DragHandler? GetDragHandler(DependencyObject obj)
    {
        return (DragHandler?) obj.GetValue(DragHandlerProperty);
    }

    /// <summary>
    /// Gets the <see cref="DependencyProperty"/> DragPresenter value for the attached property
    /// </summary>
    public static FrameworkElement? GetDragPresenter(DependencyObject obj)
    {
        return (FrameworkElement?) obj.GetValue(DragPresenterProperty);
    }

    /// <summary>
    /// Gets the <see cref="DependencyProperty"/> DragSourceStyle value for the attached property
    /// </summary>
    public static FrameworkElement? GetDragSourceStyle(DependencyObject obj)
    {
        return (FrameworkElement?) obj.GetValue(DragSourceStyleProperty);
    }

    /// <summary>
    /// Gets the <see cref="DependencyProperty"/> <see cref="DropHandler"/> value for the attached property
    /// </summary>
    public static DropHandler? GetDropHandler(DependencyObject obj)
    {
        return (DropHandler?) obj.GetValue(DropHandlerProperty);
    }


    /// <summary>
    /// Occurs when this attached object is loaded
    /// </summary>
    private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs args)
    {
        // Detaching right away makes registration happen once per load; the next unload subscribes
        // again so that a reload registers again.
        AssociatedObject.Loaded -= OnAssociatedObjectLoaded;

        // The data context is checked here, on load; if it changes while loaded, whether the element
        // is a source or a target does not change with it.
        RegisterDragSource();
        RegisterDropTarget();
    }

    /// <summary>
    /// Occurs when this attached object is unloaded
    /// </summary>
    private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs args)
    {
        // Runs on every unload; Loaded is subscribed again so the element registers on its next load.
        // Removing first keeps a repeated unload from subscribing it twice.
        AssociatedObject.Loaded -= OnAssociatedObjectLoaded;
        AssociatedObject.Loaded += OnAssociatedObjectLoaded;

        UnregisterDragSource();
        UnregisterDropTarget();
    }


    /// <summary>Called after the behavior is attached to the <see cref="Behavior.AssociatedObject"/>.</summary>
    /// <remarks>Override this to hook up functionality to the AssociatedObject.</remarks>
    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.Loaded += OnAssociatedObjectLoaded;
        AssociatedObject.Unloaded += OnAssociatedObjectUnloaded;
    }

    /// <summary>
    /// During a drag operation, triggers an update of the representation location
    /// </summary>
    private static void OnCanvasMouseMove(object sender, MouseEventArgs args)
    {
        // Only a drag with the left button held repositions the marker.
        if (args.LeftButton != MouseButtonState.Pressed)
        {
            return;
        }

        if (sender is not FrameworkElement target)
        {
            return;
        }

        // The marker is moved by setting Canvas coordinates on its parent, so without a
        // FrameworkElement parent there is nothing to position.
        if (Manager.TargetMarker.Parent is not FrameworkElement parent)
        {
            return;
        }

        // Subtracting half the size centres the marker on the pointer; for a 15 by 10 marker at
        // (100, 50) the parent goes to Left 92.5, Top 45.
        var height = Manager.TargetMarker.ActualHeight;
        var width = Manager.TargetMarker.ActualWidth;
        parent.SetValue(Canvas.TopProperty, args.GetPosition(target).Y - height * 0.5);
        parent.SetValue(Canvas.LeftProperty, args.GetPosition(target).X - width * 0.5);
    }

    /// <summary>
    /// Occurs when a <see cref="T:System.Windows.DragDrop"/> event enters an element in the target
    /// </summary>
    private void OnDragEnter(object source, DragDropEventArgs args)
    {
        // Manager is static and its events reach every behavior instance, so each one reacts only
        // when its own element is the drop target.
        if (!Equals(AssociatedObject, args.DropTarget))
        {
            return;
        }

        _dropHandler.OnDragEnter(args);
    }

    /// <summary>
    /// Occurs when a <see cref="T:System.Windows.DragDrop"/> event leaves an element in the target
    /// </summary>
    private void OnDragLeave(object source, DragDropEventArgs args)
    {
        if (!Equals(AssociatedObject, args.DropTarget))
        {
            return;
        }

        _dropHandler.OnDragLeave(args);
    }

    /// <summary>
    /// Occurs when a <see cref="T:System.Windows.DragDrop"/> event is updated for an element in the target
    /// </summary>
    private void OnDragOver(object source, DragDropEventArgs args)
    {
        if (!Equals(AssociatedObject, args.DropTarget))
        {
            return;
        }

        _dropHandler.OnDragOver(args);
    }

    /// <summary>
    /// Occurs when a drag opration has started
    /// </summary>
    private void OnDragStart(object source, DragDropEventArgs args)
    {
        // Only the behavior whose element is the drag source prepares the shared markers.
        if (!Equals(AssociatedObject, args.DragSource))
        {
            return;
        }

        // Prepare source presenter
        var sourceStyle = GetDragSourceStyle(this);
        if (sourceStyle is not null)
        {
            UpdateSourceMarker(Manager.SourceMarker, sourceStyle);
        }

        // Prepare target presenter
        var dragSource = args.DragSource as FrameworkElement;
        var content = CreateDragPresenter(this, dragSource?.DataContext);
        UpdateTargetMarker(Manager.TargetMarker, content);
        // Removing first keeps the handler from being attached twice, since Canvas is shared
        // across every drag and every behavior.
        Manager.Canvas.MouseMove -= OnCanvasMouseMove;
        if (GetCenterDragPresenterOnMouse(this))
        {
            Manager.Canvas.MouseMove += OnCanvasMouseMove;
        }
    }

    /// <summary>
    /// Occurs when a drag opration has completed
    /// </summary>
    private void OnDropCompleted(object source, DragDropEventArgs args)
    {
        if (!Equals(AssociatedObject, args.DropTarget))
        {
            return;
        }

        //Prevent dropping to children
        var children = args.DragSource.FindChildren<UIElement>();
        if (children.Contains(args.DropTarget))
        {
            return;
        }

        // A drop the handler refused during drag enter or drag over is not passed on.
        if (args.Effect == DragDropEffect.None)
        {
            return;
        }

        _dropHandler.OnDropCompleted(args);
    }


    /// <summary>
    /// Registers the attached object as source for drag and drop
    /// </summary>
    private void RegisterDragSource()
    {
        if (!CheckAbilityForDragAndDrop<IDataSender>(AssociatedObject?.DataContext))
        {
            return;
        }

        // Every source is registered with Move as its only effect.
        Manager.RegisterDragSource(AssociatedObject, DragDropEffect.Move, default, false);
        // An explicitly attached handler wins over the one picked by control type.
        _dragHandler = GetDragHandler(this) ?? DragHandlerFactory.GetHandler(AssociatedObject!);
        // The static event holds this instance alive until UnregisterDragSource removes the
        // subscription.
        Manager.DragStart += OnDragStart;
    }

    /// <summary>
    /// Registers the attached object as target for drag and drop
    /// </summary>
    private void RegisterDropTarget()
    {
        if (!CheckAbilityForDragAndDrop<IDataReceiver>(AssociatedObject?.DataContext))
        {
            return;
        }

        Manager.RegisterDropTarget(AssociatedObject!, true);
        _dropHandler = GetDropHandler(this) ?? DropHandlerFactory.GetHandler(AssociatedObject!);
        // Four static subscriptions per target; all must be removed in UnregisterDropTarget or the
        // instance keeps receiving events.
        Manager.DragDrop += OnDropCompleted;
        Manager.DragEnter += OnDragEnter;
        Manager.DragOver += OnDragOver;
        Manager.DragLeave += OnDragLeave;
    }

    /// <summary>
    /// Sets the <see cref="DependencyProperty"/> CenterDragPresenterOnMouse value for the attached property
    /// </summary>
    public static void SetCenterDragPresenterOnMouse(DependencyObject obj, bool value)
    {
        obj.SetValue(CenterDragPresenterOnMouseProperty, value);
    }

    /// <summary>
    /// Sets the <see cref="DependencyProperty"/> <see cref="DragHandler"/> value for the attached property
    /// </summary>
    public static void SetDragHandler(DependencyObject obj, DragHandler value)
    {
        obj.SetValue(DragHandlerProperty, value);
    }

    /// <summary>
    /// Sets the <see cref="DependencyProperty"/> DragPresenter value for the attached property
    /// </summary>
    public static void SetDragPresenter(DependencyObject obj, FrameworkElement value)
    {
        obj.SetValue(DragPresenterProperty, value);
    }

    /// <summary>
    /// Sets the <see cref="DependencyProperty"/> DragSourceStyle value for the attached property
    /// </summary>
    public static void SetDragSourceStyle(DependencyObject obj, FrameworkElement value)
    {
        obj.SetValue(DragSourceStyleProperty, value);
    }

    /// <summary>
    /// Sets the <see cref="DependencyProperty"/> <see cref="DropHandler"/> value for the attached property
    /// </summary>
    public static void SetDropHandler(DependencyObject obj, DropHandler value)
    {
        obj.SetValue(DropHandlerProperty, value);
    }


    /// <summary>
    /// Unregisters the attached object as source for drag and drop
    /// </summary>
    private void UnregisterDragSource()
    {
        // Runs even when registration was skipped, which is why the handler is disposed through a
        // null-conditional call.
        Manager.UnregisterDragSource(AssociatedObject);
        Manager.DragStart -= OnDragStart;
        _dragHandler?.Dispose();
        _dragHandler = null!;
    }

    /// <summary>
    /// Unregisters the attached object as target for drag and drop
    /// </summary>
    private void UnregisterDropTarget()
    {
        // Passing false to RegisterDropTarget is how a target is removed.
        Manager.RegisterDropTarget(AssociatedObject, false);
        Manager.DragDrop -= OnDropCompleted;
        Manager.DragEnter -= OnDragEnter;
        Manager.DragOver -= OnDragOver;
        Manager.DragLeave -= OnDragLeave;
        _dropHandler?.Dispose();
        _dropHandler = null!;
    }

    /// <summary>
    /// Update the visuals of the source during drag
    /// </summary>
    private static void UpdateSourceMarker(Border dragSource, FrameworkElement content)
    {
        dragSource.BorderBrush = Brushes.Transparent;
        dragSource.BorderThickness = new Thickness(0.0);
        dragSource.CornerRadius = new CornerRadius(0.0);
        dragSource.Background = Brushes.Transparent;
        dragSource.Child = content;
        dragSource.Height = content.Height;
        dragSource.Width = content.Width;
        dragSource.UpdateLayout();
    }

    /// <summary>
    /// Update the visuals of the representation during drag
    /// </summary>
    private static void UpdateTargetMarker(Border dragPresenter, FrameworkElement content)
    {
        dragPresenter.BorderBrush = Brushes.Transparent;
        dragPresenter.BorderThickness = new Thickness(0.0);
        dragPresenter.CornerRadius = new CornerRadius(0.0);
        dragPresenter.Background = Brushes.Transparent;
        dragPresenter.Child = content;
        dragPresenter.Height = content.Height;
        dragPresenter.Width = content.Width;
        dragPresenter.UpdateLayout();
    }
}
