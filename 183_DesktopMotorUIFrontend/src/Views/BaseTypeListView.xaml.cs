/*
 * Keeps a list view's filter popup placed next to its window and open while keyboard focus is
 * inside the view or the popup. On Loaded it finds the window around FilterCanvas and subscribes
 * to its move and resize events, and each event nudges the popup so it repositions. When
 * FilterCanvas unloads, those subscriptions are removed again. Focus handlers on Root and
 * FilterPopup set StaysOpen, and the buttons toggle the popup or expand the views.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Motor.UI.Frontend.ViewModels;
using Action = System.Action;

namespace Desktop.Motor.UI.Frontend.Views
{
    public partial class BaseTypeListView
    {
        /// <summary>
        /// Registered without metadata, so GridWidth defaults to 0.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register("GridWidth", typeof(double), typeof(BaseTypeListView));
        /// <summary>
        /// Captured on Loaded and reset to null when FilterCanvas unloads, so its move and resize
        /// handlers can be detached.
        /// </summary>
        private Window _filterCanvasWindow;

        public double GridWidth
        {
            get
            {
                return (double)this.GetValue(BaseTypeListView.GridWidthProperty);
            }
            set
            {
                this.SetValue(BaseTypeListView.GridWidthProperty, value);
            }
        }

        public BaseTypeListView()
        {
            this.InitializeComponent();
            this.Loaded += BaseTypeListView_Loaded;
            this.Unloaded += BaseTypeListView_Unloaded;
            this.FilterCanvas.Unloaded += FilterCanvas_Unloaded;
            this.Root.IsKeyboardFocusWithinChanged += this.RootIsKeyboardFocusWithinChanged;
            this.FilterPopup.IsKeyboardFocusWithinChanged += this.FilterPopup_IsKeyboardFocusWithinChanged;
        }

        private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
        {
            _filterCanvasWindow = Window.GetWindow(this.FilterCanvas);
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
            }
            // Removing before adding keeps one subscription per event, although the constructor
            // already attached these handlers, and restores any that the unload handlers removed.
            this.FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
            this.FilterCanvas.Unloaded += FilterCanvas_Unloaded;
            this.Root.IsKeyboardFocusWithinChanged -= this.RootIsKeyboardFocusWithinChanged;
            this.Root.IsKeyboardFocusWithinChanged += this.RootIsKeyboardFocusWithinChanged;
            this.FilterPopup.IsKeyboardFocusWithinChanged -= this.FilterPopup_IsKeyboardFocusWithinChanged;
            this.FilterPopup.IsKeyboardFocusWithinChanged += this.FilterPopup_IsKeyboardFocusWithinChanged;
        }

        private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
            }
            _filterCanvasWindow = null;
            // Detaches itself; Loaded attaches it again, so after a reload it still runs once per
            // unload.
            this.FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
        }
        
        /// <summary>
        /// Moving the offset away and back leaves it unchanged, but it makes the Popup recompute
        /// its placement, since a WPF Popup does not follow its owner window by itself.
        /// </summary>
        private void TriggerRecalculationOfTheFilterPopUpPosition()
        {
            var currentHorizontalOffset = FilterPopup.HorizontalOffset;
            FilterPopup.HorizontalOffset = currentHorizontalOffset + 1;
            FilterPopup.HorizontalOffset = currentHorizontalOffset;
        }

        private void FilterCanvasWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            TriggerRecalculationOfTheFilterPopUpPosition();
        }

        private void FilterCanvasWindowLocationChanged(object sender, EventArgs e)
        {
            TriggerRecalculationOfTheFilterPopUpPosition();
        }

        /// <summary>
        /// Keeps its own Loaded and Unloaded hooked, so the handlers are attached again when the
        /// view is reloaded.
        /// </summary>
        private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.Root.IsKeyboardFocusWithinChanged -= this.RootIsKeyboardFocusWithinChanged;
            this.FilterPopup.IsKeyboardFocusWithinChanged -= this.FilterPopup_IsKeyboardFocusWithinChanged;
        }

        private void FilterPopup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // StaysOpen stays true while focus is in Root or the popup; once focus leaves both,
            // the popup closes on the next click outside it.
            if (this.Root.IsKeyboardFocusWithin || this.FilterPopup.IsKeyboardFocusWithin)
            {
                this.FilterPopup.StaysOpen = true;
            }
            else
            {
                this.FilterPopup.StaysOpen = false;
            }
        }

        private void RootIsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same rule as the popup handler, so focus moving between Root and the popup keeps it
            // open from either side.
            if (this.Root.IsKeyboardFocusWithin || this.FilterPopup.IsKeyboardFocusWithin)
            {
                this.FilterPopup.StaysOpen = true;
            }
            else
            {
                this.FilterPopup.StaysOpen = false;
            }
        }

        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.FilterPopup.IsOpen = !this.FilterPopup.IsOpen;
        }

        /// <summary>
        /// Expects DataContext to be a MotorListViewModel. It records a statistic before expanding,
        /// while the double-click path only expands.
        /// </summary>
        private void SelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as MotorListViewModel).StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);

            this.TheImproveViewSpaceButton.ExpandViews();
        }

        private void ListView_OnDoubleClick(object sender, RoutedEventArgs e)
        {
            this.TheImproveViewSpaceButton.ExpandViews();
        }
    }
}
