/*
 * Code-behind for a base-type list with a filter popup: it keeps the popup aligned with its host
 * window and decides from keyboard focus whether the popup stays open. Focus handlers are attached
 * in the constructor, re-attached on Loaded and detached on Unloaded. Move and resize handlers go
 * on the window holding FilterCanvas at Loaded and come off when FilterCanvas unloads. The select
 * button and a list double-click both expand the views; the select button also records a
 * statistics event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Frontend.Controls;
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Frontend.LinearMotor.Views
{
    public partial class LinearMotorBaseTypeListView : UserControl
    {
        public double GridWidth
        {
            get => (double) GetValue(GridWidthProperty);
            set => SetValue(GridWidthProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so the default is 0.0 and no change callback runs.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty =
            DependencyProperty.Register("GridWidth", typeof(double), typeof(LinearMotorBaseTypeListView));

        public LinearMotorBaseTypeListView()
        {
            InitializeComponent();
            Loaded += BaseTypeListView_Loaded;
            Unloaded += BaseTypeListView_Unloaded;
            FilterCanvas.Unloaded += FilterCanvas_Unloaded;
            Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
        }

        /// <summary>
        /// Kept so that FilterCanvas_Unloaded removes the handlers from the same window Loaded
        /// added them to.
        /// </summary>
        private Window? _filterCanvasWindow;
        private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
        {
            _filterCanvasWindow = Window.GetWindow(FilterCanvas);
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
            }
            // Each handler is removed before it is added. This keeps it attached once even though
            // the constructor already subscribed, and a view loaded again after unloading gets its
            // handlers back.
            FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
            FilterCanvas.Unloaded += FilterCanvas_Unloaded;
            Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
            Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
        }

        private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
            }
            // Cleared so the next Loaded looks the window up again.
            _filterCanvasWindow = null;
            FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
        }
        
        /// <summary>
        /// A WPF Popup does not follow its placement target when the owner window moves or resizes.
        /// Nudging HorizontalOffset by one and back makes it recompute its position with no net
        /// change in offset.
        /// </summary>
        private void TriggerRecalculationOfTheFilterPopUpPosition()
        {
            var initialHorizontalOffset = FilterPopup.HorizontalOffset;
            unchecked
            {
                FilterPopup.HorizontalOffset = initialHorizontalOffset + 1;
            }
            FilterPopup.HorizontalOffset = initialHorizontalOffset;
        }

        private void FilterCanvasWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            TriggerRecalculationOfTheFilterPopUpPosition();
        }

        private void FilterCanvasWindowLocationChanged(object? sender, EventArgs e)
        {
            TriggerRecalculationOfTheFilterPopUpPosition();
        }

        private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
        {
            Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
        }

        /// <summary>
        /// The popup stays open while focus is inside either the list root or the popup, so moving
        /// focus between them does not close it. Once focus leaves both, StaysOpen false lets a
        /// click outside close the popup.
        /// </summary>
        private void FilterPopup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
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

        /// <summary>
        /// Same rule as the popup handler, so a focus change on either element re-evaluates it.
        /// </summary>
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
            FilterPopup.IsOpen = !FilterPopup.IsOpen;
        }
        
        /// <summary>
        /// The statistic is recorded only when DataContext is exactly this base-type list view
        /// model and it has a statistics service. Otherwise the cast or the service gives null, and
        /// only the view expansion runs.
        /// </summary>
        private void SelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as
                AbstractBaseTypeListViewModel<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>,
                    FindSuitableMotorsInput,
                    FindSuitableMotorsResult,
                    MotorBaseTypeData>)?.StatisticService?.Record(StatisticEventId.BasetypeSelectedViaSelectButton);

            TheImproveViewSpaceButton.ExpandViews();
        }

        private void ListView_OnDoubleClick(object sender, RoutedEventArgs e)
        {
            TheImproveViewSpaceButton.ExpandViews();
        }
    }
}
