/*
 * Drives a list view's filter popup: a button toggles it, it stays open only while keyboard focus
 * is inside the view or the popup, and it is nudged to reposition whenever its host window moves
 * or resizes. Loaded finds the window hosting FilterCanvas and subscribes to its LocationChanged
 * and SizeChanged, and FilterCanvas unloading removes those subscriptions and clears the stored
 * window. Focus handlers are attached in the constructor, detached on Unloaded and attached again
 * on Loaded. The DeviceType dependency property chooses the header and select-button text ids.
 * Double-click and select-button clicks record statistics through the view model found in
 * DataContext.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    /// <summary>
    /// Interaction logic for BaseTypeListView.xaml
    /// </summary>
    public partial class BaseTypeListView : UserControl
    {
        /// <summary>
        /// Window hosting FilterCanvas whose move and resize events reposition the popup; null
        /// before Loaded, after FilterCanvas unloads, or when no hosting window was found.
        /// </summary>
        private Window _filterCanvasWindow;

        public BaseTypeListView()
        {
            InitializeComponent();
            Loaded += BaseTypeListView_Loaded;
            Unloaded += BaseTypeListView_Unloaded;
            // FilterCanvas_Unloaded is the only place the window subscriptions made in Loaded are
            // removed.
            FilterCanvas.Unloaded += FilterCanvas_Unloaded;

            IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
        }

        private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
        {
            // GetWindow yields null when the canvas is not inside a window, and the null check
            // below then skips the window subscriptions.
            _filterCanvasWindow = Window.GetWindow(FilterCanvas);

            // Removing before adding leaves exactly one subscription from this handler, whether
            // the handler is still attached from the constructor or was detached by Unloaded.
            IsKeyboardFocusWithinChanged -= MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;

            if (_filterCanvasWindow != null)
            {
                // Cleanup of the handlers will be done in FilterCanvas_Unloaded
                _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
            }
        }

        /// <summary>
        /// Forces the filter popup to recalculate its position by briefly changing its horizontal offset,
        /// so that it follows the window connected to the <see cref="FilterCanvas"/>.
        /// </summary>
        private void TriggerRecalculationOfTheFilterPopUpPosition()
        {
            // Popup recalculates its placement when HorizontalOffset changes, so stepping from
            // e.g. 0 to 1 and back to 0 forces a reposition with no net offset.
            var originalHorizontalOffset = FilterPopup.HorizontalOffset;
            FilterPopup.HorizontalOffset = originalHorizontalOffset + 1;
            FilterPopup.HorizontalOffset = originalHorizontalOffset;
        }

        private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
            }

            // Clearing the field means a later unload sees null and does not try to unsubscribe
            // again.
            _filterCanvasWindow = null;
        }

        private void FilterCanvasWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            TriggerRecalculationOfTheFilterPopUpPosition();
        }

        private void FilterCanvasWindowLocationChanged(object sender, EventArgs e)
        {
            TriggerRecalculationOfTheFilterPopUpPosition();
        }

        private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
        {
            MyBaseTypeListView.IsKeyboardFocusWithinChanged -= MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
            // Loaded re-attaches the focus handling when the view is shown again.
        }

        private void FilterPopup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Both focus handlers compute the same combined value, so whichever one fires sees the
            // focus state of view and popup together; once focus has left both, StaysOpen is false
            // and the popup closes on an outside click.
            FilterPopup.StaysOpen = this.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        private void MyBaseTypeListView_IsKeyboardFocusWithinChanged(object sender,
            DependencyPropertyChangedEventArgs e)
        {
            FilterPopup.StaysOpen = this.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The button flips the popup's state, so a second click closes a popup that the first
            // click opened.
            FilterPopup.IsOpen = !FilterPopup.IsOpen;
        }

        public ProductType DeviceType
        {
            get => (ProductType)GetValue(DeviceTypeProperty);
            set => SetValue(DeviceTypeProperty, value);
        }

        /// <summary>
        /// The change callback runs only when the value actually changes, so a control left at
        /// default(ProductType) keeps the texts set in XAML.
        /// </summary>
        public static readonly DependencyProperty DeviceTypeProperty
            = DependencyProperty.Register(nameof(DeviceType),
                typeof(ProductType),
                typeof(BaseTypeListView),
                new PropertyMetadata(default(ProductType), ProductTypeChanged));

        private static void ProductTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var type = (ProductType)e.NewValue;
            var listView = (BaseTypeListView)d;

            // A product type other than these four leaves both text ids as they were.
            switch (type)
            {
                case ProductType.FrequencyConverter:
                    listView.HeaderText.TextId = "ID_AvailableFreqConvs";
                    listView.SelectButton.TextId = "ID_SelectFrequencyConverter";
                    break;
                case ProductType.Motor:
                    listView.HeaderText.TextId = "ID_AvailableMotors";
                    listView.SelectButton.TextId = "ID_SelectMotor";
                    break;
                case ProductType.MotorModule:
                    listView.HeaderText.TextId = "ID_AvailableMomos";
                    listView.SelectButton.TextId = "ID_SelectMotorModule";
                    break;
                case ProductType.LineModule:
                    listView.HeaderText.TextId = "ID_AvailableLineModules";
                    listView.SelectButton.TextId = "ID_SelectLineModule";
                    break;
            }
        }

        public double GridWidth
        {
            get => (double)GetValue(GridWidthProperty);
            set => SetValue(GridWidthProperty, value);
        }

        /// <summary>
        /// Registered without metadata, so the default is 0.0 and nothing in this class reacts to
        /// changes.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty
            = DependencyProperty.Register(nameof(GridWidth),
                typeof(double),
                typeof(BaseTypeListView));

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // When DataContext is not a BaseBaseTypeListViewModel, both the statistic and the
            // selection are skipped.
            var model = DataContext as BaseBaseTypeListViewModel;
            // The double-click is recorded first and then the view model's SelectCommand is
            // executed, but only when that command is a DelegateCommand.
            model?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaDoubleClick);

            (model?.SelectCommand as DelegateCommand)?.Execute();
        }

        private void SelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            var model = DataContext as BaseBaseTypeListViewModel;
            // Only the statistic is recorded here; no command is executed in this handler.
            model?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
        }
    }
}
