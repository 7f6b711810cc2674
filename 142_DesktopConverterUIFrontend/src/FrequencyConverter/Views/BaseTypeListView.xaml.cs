using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Controls;
using Desktop.Common.UI.Controls.TranslatedText;
using Microsoft.Practices.Prism.Commands;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    /// <summary>
    /// Interaction logic for BaseTypeListView.xaml
    /// </summary>
    public partial class BaseTypeListView : UserControl
    {
        private Window _filterCanvasWindow;

        #region properties
        public static readonly DependencyProperty DeviceTypeProperty = DependencyProperty.Register(
            nameof(DeviceType), typeof(ProductType), typeof(BaseTypeListView), new PropertyMetadata(default(ProductType), ProductTypeChanged));

        public ProductType DeviceType
        {
            get => (ProductType)GetValue(DeviceTypeProperty);
            set => SetValue(DeviceTypeProperty, value);
        }

        /// <summary>
        /// ProductType values without a case leave the header and select-button texts unchanged.
        /// </summary>
        private static void ProductTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var languageChoiceValue = (ProductType)e.NewValue;
            var baseTypeListView = (BaseTypeListView)d;
            switch (languageChoiceValue)
            {
                case ProductType.Motor:
                    baseTypeListView.HeaderText.TextId = "ID_AvailableMotors";
                    baseTypeListView.SelectButton.TextId = "ID_SelectMotor";
                    break;
                case ProductType.FreqConv:
                    baseTypeListView.HeaderText.TextId = "ID_AvailableFreqConvs";
                    baseTypeListView.SelectButton.TextId = "ID_SelectFrequencyConverter";
                    break;
                case ProductType.MotorModule:
                    baseTypeListView.HeaderText.TextId = "ID_AvailableMomos";
                    baseTypeListView.SelectButton.TextId = "ID_SelectMotorModule";
                    break;
                case ProductType.LineModule:
                    baseTypeListView.HeaderText.TextId = "ID_AvailableLineModules";
                    baseTypeListView.SelectButton.TextId = "ID_SelectLineModule";
                    break;
            }
        }

        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(
            nameof(GridWidth), typeof(double), typeof(BaseTypeListView));

        public double GridWidth
        {
            get => (double)GetValue(GridWidthProperty);
            set => SetValue(GridWidthProperty, value);
        }
        #endregion

        public BaseTypeListView()
        {
            InitializeComponent();
            Loaded += BaseTypeListView_Loaded;
            Unloaded += BaseTypeListView_Unloaded;
            FilterCanvas.Unloaded += FilterCanvas_Unloaded;

            //This workaround handles a known issue where the popup would close unexpectedly when the
            //main window receives focus. By monitoring focus events, the popup's StaysOpen property
            //is dynamically updated to ensure it remains open as long as focus is within the main window or the popup itself.
            IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
        }

        #region popup positioning

        /// <summary>
        /// The window is only reachable once the canvas is in the visual tree, so it is looked up
        /// here rather than in the constructor; it is null when the view is not hosted in a Window.
        /// </summary>
        private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
        {
            _filterCanvasWindow = Window.GetWindow(FilterCanvas);

            IsKeyboardFocusWithinChanged -= MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;

            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
            }
        }

        /// <summary>
        /// Unsubscribes from the window so a closed view is not kept alive by the window's event
        /// lists; a later Loaded re-attaches to the window and this cleanup runs again on unload.
        /// </summary>
        private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
            }

            _filterCanvasWindow = null;
        }

        /// <summary>
        /// Nudging HorizontalOffset by one and back makes the popup re-run its placement against
        /// FilterCanvas; a Popup does not follow its window on its own, so without this the filter
        /// pop-up would stay at its old screen spot when the window moves or resizes.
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

        private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
        {
            MyBaseTypeListView.IsKeyboardFocusWithinChanged -= MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
            
            // Loaded re-attaches the focus handling when the view is shown again.
        }

        /// <summary>
        /// Event handler that lets the popup stay open if the the filter button is focused of the popup gets focused.
        /// </summary>
        /// <remarks>This is needed because when the main window gains focus it closes the popup for some reason</remarks>
        private void FilterPopup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // StaysOpen stays true while focus is anywhere in this view or inside the popup, so
            // the popup is not closed by clicks that stay within either; once focus leaves both,
            // it reverts to closing on outside clicks.
            FilterPopup.StaysOpen = IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        /// <summary>
        /// Event handler that lets the popup stay open if the the filter button is focused or the popup gets focused.
        /// </summary>
        /// <remarks>This is needed because when the main window gains focus it closes the popup for some reason</remarks>
        private void MyBaseTypeListView_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FilterPopup.StaysOpen = IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Toggle popup visibility
            FilterPopup.IsOpen = !FilterPopup.IsOpen;
        }
        #endregion

        /// <summary>
        /// The double-click is recorded before the select command runs; the cast throws if
        /// SelectCommand is not a DelegateCommand, and nothing happens when DataContext is not a
        /// BaseBaseTypeListViewModel.
        /// </summary>
        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            (DataContext as BaseBaseTypeListViewModel)?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaDoubleClick);
            ((DelegateCommand)(DataContext as BaseBaseTypeListViewModel)?.SelectCommand)?.Execute();
        }

        /// <summary>
        /// Only records the click; the selection itself runs through the button's bound
        /// SelectCommand.
        /// </summary>
        private void SelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as BaseBaseTypeListViewModel)?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
        }
    }
}
