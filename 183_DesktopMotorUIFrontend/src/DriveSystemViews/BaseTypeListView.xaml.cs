/*
 * Code-behind for a list of base types with a filter popup. On Loaded it caches the window that
 * hosts the filter canvas and re-places the popup whenever that window moves or resizes, so the
 * popup follows it. While keyboard focus is inside the view root or the popup, the popup stays
 * open; once focus leaves both, StaysOpen turns false so the popup can close. The select button
 * and a double click both expand the views registered with the improve-view-space button.
 */
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.DomainModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Desktop.Common.Infrastructure.Statistics;

namespace Desktop.Motor.UI.Frontend.DriveSystemViews
{
	/// <summary>
	/// Interaction logic for BasetypeListView.xaml
	/// </summary>
	public partial class BaseTypeListView
	{
		/// <summary>
		/// Window found at load time; it is null when the canvas is not yet in a window, and then
		/// no move or resize tracking happens.
		/// </summary>
		private Window _filterCanvasWindow;



		/// <summary>
		/// Registered without metadata, so GridWidth stays 0.0 until a binding or setter assigns
		/// it.
		/// </summary>
		public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register("GridWidth", typeof(double), typeof(BaseTypeListView));

		public BaseTypeListView()
		{
			InitializeComponent();

			Loaded += BaseTypeListView_Loaded;
			Unloaded += BaseTypeListView_Unloaded;
			FilterCanvas.Unloaded += FilterCanvas_Unloaded;

            // These handlers are hooked here and again in Loaded. Loaded removes each handler
            // before adding it, so the first load does not subscribe twice.
            Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
        }

        /// <summary>
        /// Detaches from the cached window so it does not keep this view alive, then drops this
        /// handler; Loaded attaches it again when the view is reloaded.
        /// </summary>
        private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
		{
			if (_filterCanvasWindow != null)
			{
				_filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
				_filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
			}
			_filterCanvasWindow = null;
			FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
		}

		/// <summary>
		/// Focus handlers are detached here; Loaded and Unloaded stay hooked, so a view that is
		/// unloaded and later reloaded rewires focus tracking and window subscriptions.
		/// </summary>
		private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
		{
			Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
			FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
		}

		private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
		{
			_filterCanvasWindow = Window.GetWindow(FilterCanvas);
			if (_filterCanvasWindow != null)
			{
				_filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
				_filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
			}
			// Removing and then adding keeps exactly one subscription. This holds whether the
			// handler is still attached from the constructor or was removed on an earlier unload.
			FilterCanvas.Unloaded -= FilterCanvas_Unloaded;
			FilterCanvas.Unloaded += FilterCanvas_Unloaded;
			Root.IsKeyboardFocusWithinChanged -= RootIsKeyboardFocusWithinChanged;
			Root.IsKeyboardFocusWithinChanged += RootIsKeyboardFocusWithinChanged;
			FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
			FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
		}

		/// <summary>
		/// Changing HorizontalOffset makes the popup recompute its placement. An offset of 10 goes
		/// to 11 and back to 10, so the value ends unchanged but the popup is placed again relative
		/// to the moved window.
		/// </summary>
		private void TriggerRecalculationOfTheFilterPopUpPosition()
		{
			double horizontalOffset = FilterPopup.HorizontalOffset;
			FilterPopup.HorizontalOffset = horizontalOffset + 1;
			FilterPopup.HorizontalOffset = horizontalOffset;
		}

		private void FilterCanvasWindowSizeChanged(object sender, SizeChangedEventArgs e)
		{
			TriggerRecalculationOfTheFilterPopUpPosition();
		}

		private void FilterCanvasWindowLocationChanged(object sender, EventArgs e)
		{
			TriggerRecalculationOfTheFilterPopUpPosition();
		}

		private void FilterPopup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
            // Both focus handlers check both elements, because when focus moves from the root into
            // the popup, one loses focus while the other gains it.
            if (Root.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin)
            {
                FilterPopup.StaysOpen = true;
            }
            else
            {
                FilterPopup.StaysOpen = false;
            }
        }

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
			// This is a toggle, so a second click closes an open popup.
			FilterPopup.IsOpen = !FilterPopup.IsOpen;

        }

        public double GridWidth
		{
			get => (double)GetValue(GridWidthProperty);
			set => SetValue(GridWidthProperty, value);
		}

        private void SelectButton_OnClick(object sender,RoutedEventArgs e)
        {
            // Only a data context of this view-model type, or one derived from it, records the
            // statistic. Otherwise the click still expands the views.
            if(DataContext is AbstractBaseTypeListViewModel<IServiceBase<FindSuitableDriveSystemsInput,FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult,MotorBaseTypeData> viewModel) {
                viewModel.StatisticService.Record(Desktop.Common.Infrastructure.Statistics.StatisticEventId.BasetypeSelectedViaSelectButton);
            }

            TheImproveViewSpaceButton.ExpandViews();
        }

        private void ListView_OnDoubleClick(object sender, RoutedEventArgs e)
        {
            TheImproveViewSpaceButton.ExpandViews();
        }
    }
}
