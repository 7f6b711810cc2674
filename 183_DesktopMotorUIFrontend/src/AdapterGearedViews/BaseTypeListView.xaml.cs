/*
 * Code-behind for a list of motor base types with a filter popup. On load it finds the hosting
 * window and nudges the popup to recompute its position whenever that window moves or resizes. It
 * unhooks the window when the filter canvas unloads. The popup stays open while keyboard focus is
 * inside the list root or the popup, and otherwise may close. The filter button toggles the popup;
 * selecting or double-clicking asks the view-space button to expand its registered views.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.Controls;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;

public partial class BaseTypeListView
{
    /// <summary>
    /// Window hosting FilterCanvas, captured on Loaded so the same instance can be unsubscribed
    /// later; null when the canvas is in no window or after the canvas has unloaded.
    /// </summary>
    private Window? _filterCanvasWindow;

    public BaseTypeListView()
    {
        InitializeComponent();
        Loaded += BaseTypeListView_Loaded;
        Unloaded += BaseTypeListView_Unloaded;
        // Detaching the window handlers is tied to the canvas unloading; this handler removes
        // itself on unload and Loaded attaches it again.
        FilterCanvas.Unloaded += FilterCanvas_Unloaded;
        // The focus handlers are also added in Loaded, which removes them before adding, so each
        // ends up attached once.
        Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged +=
            FilterPopup_IsKeyboardFocusWithinChanged;
    }

    private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
    {
        if (_filterCanvasWindow != null)
        {
            _filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
            _filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
        }

        // Clearing the field makes a second canvas unload before the next Loaded skip the window
        // unsubscription.
        _filterCanvasWindow = null;

        FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
    }

    /// <summary>
    /// Focus handlers are removed here; Loaded and Unloaded stay hooked, so a view that is
    /// unloaded and then reloaded hooks the window and the focus tracking again.
    /// </summary>
    private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
    {
        Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged -=
            FilterPopup_IsKeyboardFocusWithinChanged;
    }

    private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
    {
        // GetWindow returns null when the canvas is not yet connected to a window, so both
        // subscriptions below are skipped.
        _filterCanvasWindow = Window.GetWindow(FilterCanvas);

        if (_filterCanvasWindow != null)
        {
            _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
            _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
        }

        // Each remove-then-add pair is idempotent, so repeated Loaded events or the constructor's
        // earlier subscriptions never leave a handler attached twice.
        FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
        FilterCanvas.Unloaded += FilterCanvas_Unloaded;
        Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
        Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
        FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
    }

    private void TriggerRecalculationOfTheFilterPopUpPosition()
    {
        // Workaround for recalculation of the popup position, we need to trigger this manually.
        //  For some reason the calculation is currently not done, but the horizontal offset is set to 0
        //  The below lines of code force a recalculation.
        double horizontalOffsetCopy = FilterPopup.HorizontalOffset;
        // Assigning the same value would not change the dependency property. Moving it away and
        // back, e.g. 0 to 1 to 0, makes two real changes and leaves the offset as it was.
        FilterPopup.HorizontalOffset = horizontalOffsetCopy + 1;
        FilterPopup.HorizontalOffset = horizontalOffsetCopy;
    }

    private void FilterCanvasWindowSizeChanged(object? sender, SizeChangedEventArgs e)
    {
        TriggerRecalculationOfTheFilterPopUpPosition();
    }

    private void FilterCanvasWindowLocationChanged(object? sender, EventArgs e)
    {
        TriggerRecalculationOfTheFilterPopUpPosition();
    }

    private void FilterPopup_IsKeyboardFocusWithinChanged(object sender,
        DependencyPropertyChangedEventArgs e)
    {
        // Both focus handlers test both elements, so focus moving between the root and the popup
        // keeps StaysOpen true; only when focus leaves both can the popup close on an outside
        // click.
        if (Root.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin)
        {
            FilterPopup.StaysOpen = true;
        }
        else
        {
            FilterPopup.StaysOpen = false;
        }
    }

    private void RootIsKeyboardFocusWithinChanged(object sender,
        DependencyPropertyChangedEventArgs e)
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
        // Toggles, so a second click closes the popup.
        FilterPopup.IsOpen = !FilterPopup.IsOpen;
    }

    /// <summary>
    /// Registered without metadata, so GridWidth defaults to 0.0 until set or bound.
    /// </summary>
    public static readonly DependencyProperty GridWidthProperty =

        DependencyProperty.Register(nameof(GridWidth), typeof(double),
            typeof(BaseTypeListView));

    public double GridWidth
    {
        get => (double)GetValue(GridWidthProperty);
        set => SetValue(GridWidthProperty, value);
    }

    /// <summary>
    /// Records the selection statistic through the DataContext view model, then expands the views
    /// as a double-click does.
    /// </summary>
    private void SelectButton_OnClick(object sender, RoutedEventArgs e)
    {
        (DataContext as
            AbstractBaseTypeListViewModel<
                IServiceBase<
                    FindSuitableAdapterGearedMotorsInput,
                    FindSuitableAdapterGearedMotorsResult>,
                FindSuitableAdapterGearedMotorsInput,
                FindSuitableAdapterGearedMotorsResult, MotorBaseTypeData>)!
            .StatisticService.Record(
                StatisticEventId.BasetypeSelectedViaDoubleClick);

        // Expands the views that DimensioningView registered with InitializeViews on this button.
        TheImproveViewSpaceButton.ExpandViews();
    }

    private void ListView_OnDoubleClick(object sender, RoutedEventArgs e)
    {
        TheImproveViewSpaceButton.ExpandViews();
    }
}
