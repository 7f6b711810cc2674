/*
 * A list of base types with a filter popup, whose handlers keep the popup placed and open while it
 * is in use. On Loaded the control finds its host window and subscribes to the window's moves and
 * resizes, each of which nudges the popup so it recomputes its position. Focus changes in the list
 * root or in the popup decide whether the popup stays open. The filter canvas's Unloaded drops the
 * window subscriptions and the window reference, while the control's own Unloaded drops only the
 * focus handlers. The select button and a list double-click both expand the views through the
 * space button, and only the select button also records a statistic.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Frontend.Controls;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Statistics;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Frontend.GearViews;

/// <summary>
/// Interaction logic for BaseTypeListView.xaml.
/// </summary>
public partial class BaseTypeListView : UserControl
{
    #region properties

    /// <summary>
    /// Registered without metadata, so its default is 0.0 and setting it runs no change callback in
    /// this class.
    /// </summary>
    public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(
        "GridWidth", typeof(double), typeof(BaseTypeListView));

    public double GridWidth { get => (double)GetValue(GridWidthProperty); set => SetValue(GridWidthProperty, value); }

    #endregion

    #region fields

    /// <summary>
    /// Held from Loaded until the filter canvas unloads, so the window handlers can be removed from
    /// the same window they were added to; it is null when the canvas has no host window.
    /// </summary>
    [SuppressMessage("Usage", "CA2213:Disposable fields should be disposed", Justification =
        "Not Disposable if UserControl is unloaded")]
    private Window _filterCanvasWindow;

    #endregion

    public BaseTypeListView()
    {
        InitializeComponent();

        Loaded += BaseTypeListView_Loaded;
        Unloaded += BaseTypeListView_Unloaded;

        // The constructor subscribes once, and Loaded later removes and re-adds each handler, so
        // the count stays at one.
        FilterCanvas.Unloaded += FilterCanvas_Unloaded;
        Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
    }

    #region events

    [SuppressMessage("Performance", "CA1822:Mark members as static",
        Justification = "Signature is defined by event handler")]
    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
    {
        // A null check is needed because Loaded may have found no window, or this handler may run
        // after an earlier unload.
        if (_filterCanvasWindow != null)
        {
            _filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
            _filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
        }

        _filterCanvasWindow = null;

        // This handler detaches itself; Loaded attaches it again together with the window
        // handlers.
        FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
    }

    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
    {
        // The window subscriptions are not removed here; FilterCanvas_Unloaded handles them.
        Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
    }

    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
    {
        // Window.GetWindow returns null when FilterCanvas is not inside a window's visual tree,
        // for example before it is attached.
        _filterCanvasWindow = Window.GetWindow(FilterCanvas);

        if (_filterCanvasWindow != null)
        {
            _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
            _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
        }

        // Removing a handler that is not attached does nothing, so each remove-then-add pair
        // leaves exactly one subscription. For example, the constructor adds one, the first Loaded
        // removes and re-adds it (still one), and a second Loaded does the same.
        FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
        FilterCanvas.Unloaded += FilterCanvas_Unloaded;
        Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
        Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
    }

    /// <summary>
    /// Assigning the same value would raise no change. Stepping the offset from, say, 0 to 1 and
    /// back to 0 forces the popup to move twice and end at its original offset.
    /// </summary>
    private void TriggerRecalculationOfTheFilterPopUpPosition()
    {
        var horizontalOffset = FilterPopup.HorizontalOffset;
        FilterPopup.HorizontalOffset = horizontalOffset + 1;
        FilterPopup.HorizontalOffset = horizontalOffset;
    }

    [SuppressMessage("Design", "MA0091:Sender should be \'this\' for instance events", Justification =
        "Signature is defined by event handler")]
    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void FilterCanvasWindowSizeChanged(object sender, SizeChangedEventArgs e)
    {
        TriggerRecalculationOfTheFilterPopUpPosition();
    }

    [SuppressMessage("Design", "MA0091:Sender should be \'this\' for instance events", Justification =
        "Signature is defined by event handler")]
    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void FilterCanvasWindowLocationChanged(object sender, EventArgs e)
    {
        TriggerRecalculationOfTheFilterPopUpPosition();
    }

    [SuppressMessage("Design", "MA0091:Sender should be \'this\' for instance events", Justification =
        "Signature is defined by event handler")]
    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void FilterPopup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // The same test is used for root focus changes, so moving focus from the list into the
        // popup keeps it open. Once focus leaves both, StaysOpen false lets the popup close on an
        // outside click.
        if (Root.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin)
        {
            FilterPopup.StaysOpen = true;
        }
        else
        {
            FilterPopup.StaysOpen = false;
        }
    }

    [SuppressMessage("Design", "MA0091:Sender should be \'this\' for instance events", Justification =
        "Signature is defined by event handler")]
    [SuppressMessage("Style", "IDE0060:Unused parameter", Justification = "Signature is defined by event handler")]
    private void RootIsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (Root.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin)
        {
            FilterPopup.StaysOpen = true;
        }
        else
        {
            FilterPopup.StaysOpen = false;
        }
    }

    private void FilterButton_OnClick(object sender, RoutedEventArgs e)
    {
        // Toggles the popup, so a second click closes it, whatever StaysOpen is.
        FilterPopup.IsOpen = !FilterPopup.IsOpen;
    }

    #endregion

    #region private methods

    /// <summary>
    /// Records a statistic event through the view model's StatisticService before expanding the
    /// views.
    /// </summary>
    private void SelectButton_OnClick(object sender, RoutedEventArgs e)
    {
        (DataContext as AbstractBaseTypeListViewModel<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>,
            FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult, MotorBaseTypeData>)
            .StatisticService.Record(StatisticEventId.BasetypeSelectedViaDoubleClick);
        TheImproveViewSpaceButton.ExpandViews();
    }

    private void ListView_OnDoubleClick(object sender, RoutedEventArgs e)
    {
        // Expands the views without recording any statistic.
        TheImproveViewSpaceButton.ExpandViews();
    }

    #endregion
}
