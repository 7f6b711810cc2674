/*
 * Code-behind for a list of base types whose header and select-button texts follow the DeviceType
 * property, with a filter popup toggled by a button. Focus handlers keep the popup's StaysOpen in
 * step with whether keyboard focus is inside the view or the popup. Loaded attaches those handlers
 * and the host window's move and resize handlers, and the two Unloaded handlers detach them again.
 * Window moves and resizes make the popup recompute its position. Double-clicks and select-button
 * clicks record a statistic through the view model, and a double-click also runs its select
 * command.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Statistics;
using Shared.Common.DomainModel.Commons.Enums;
using Window = System.Windows.Window;

#endregion

namespace Desktop.Converter.UI.Frontend.MotorModule.Views
{
    /// <summary>
    ///     Interaction logic for BaseTypeListView.xaml
    /// </summary>
    public partial class BaseTypeListView : UserControl
    {
        #region Construction

        public BaseTypeListView()
        {
            InitializeComponent();
            // Loaded and the two Unloaded handlers pair up, so the view can leave and re-enter the
            // visual tree repeatedly.
            Loaded += BaseTypeListView_Loaded;
            Unloaded += BaseTypeListView_Unloaded;
            FilterCanvas.Unloaded += FilterCanvas_Unloaded;

            // The focus handlers are attached here and again on Loaded; Loaded removes them first,
            // so they are never attached twice.
            this.IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Host window of the filter canvas, kept so the handlers added on Loaded can be removed on
        /// unload; null while unloaded or when no window is found.
        /// </summary>
        private Window _filterCanvasWindow;

        #endregion

        #region EventHandler

        private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
        {
            // The window is only reachable once the canvas is in a visual tree, which is why this
            // lookup waits for Loaded rather than the constructor.
            _filterCanvasWindow = Window.GetWindow(FilterCanvas);

            // Removing before adding keeps exactly one subscription, whether the constructor
            // already attached the handler or Unloaded removed it.
            this.IsKeyboardFocusWithinChanged -= MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            this.IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;

            // Without a host window the popup is not repositioned on moves or resizes.
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
            }
        }

        /// <summary>
        /// Detaches from the window so it does not keep this view alive after the canvas leaves the
        /// tree; a later reload attaches to the window again and this runs again on unload.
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
        /// The popup is not moved along with its host window, so a change to its offset is used to
        /// make it reposition against its placement target.
        /// </summary>
        private void TriggerRecalculationOfTheFilterPopUpPosition()
        {
            //force the recalculation of the filter popup location
            var x = FilterPopup.HorizontalOffset;
            // For an offset of 10, it becomes 11 and then 10 again, so it ends unchanged while
            // each change prompts a reposition.
            FilterPopup.HorizontalOffset = x + 1;
            FilterPopup.HorizontalOffset = x;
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
        /// Loaded re-attaches the focus handling when the view is shown again.
        /// </summary>
        private void BaseTypeListView_Unloaded(object sender, RoutedEventArgs e)
        {
            this.IsKeyboardFocusWithinChanged -= MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
        }

        private void FilterPopup_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Checks focus in both the view and the popup, because the popup's content does not
            // count as focus within the view; with StaysOpen false, a click outside closes the
            // popup.
            FilterPopup.StaysOpen = this.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        private void MyBaseTypeListView_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FilterPopup.StaysOpen = this.IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Each click toggles the popup, so a second click closes it.
            FilterPopup.IsOpen = !FilterPopup.IsOpen;
        }

        #endregion

        #region Public Properties

        /// <summary>Identifies the DeviceType dependency property.</summary>
        public static readonly DependencyProperty DeviceTypeProperty = DependencyProperty.Register(
            "DeviceType",
            typeof(ProductType),
            typeof(BaseTypeListView),
            new PropertyMetadata(default(ProductType), ProductTypeChanged));

        /// <summary>
        /// Selects which text IDs the header and select button show; see ProductTypeChanged.
        /// </summary>
        public ProductType DeviceType
        {
            get { return (ProductType) GetValue(DeviceTypeProperty); }
            set { SetValue(DeviceTypeProperty, value); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs only when the value actually changes, so the texts set in markup remain until
        /// DeviceType differs from its default.
        /// </summary>
        private static void ProductTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var newUnit = (ProductType) e.NewValue;
            var motorSelectionView = (BaseTypeListView) d;
            // Any ProductType not listed below leaves both texts as they were.
            switch (newUnit)
            {
                case ProductType.Motor:
                    motorSelectionView.HeaderText.TextId = "ID_AvailableMotors";
                    motorSelectionView.SelectButton.TextId = "ID_SelectMotor";
                    break;
                case ProductType.FreqConv:
                    motorSelectionView.HeaderText.TextId = "ID_AvailableFreqConvs";
                    motorSelectionView.SelectButton.TextId = "ID_SelectFrequencyConverter";
                    break;
                case ProductType.MoMo:
                    motorSelectionView.HeaderText.TextId = "ID_AvailableMomos";
                    motorSelectionView.SelectButton.TextId = "ID_SelectMotorModule";
                    break;
                case ProductType.LineModule:
                    motorSelectionView.HeaderText.TextId = "ID_AvailableLineModules";
                    motorSelectionView.SelectButton.TextId = "ID_SelectLineModule";
                    break;
            }
        }

        /// <summary>Identifies the GridWidth dependency property.</summary>
        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(
            "GridWidth",
            typeof(double),
            typeof(BaseTypeListView));

        /// <summary>
        /// Registered without metadata, so it defaults to 0.0 and triggers no callback.
        /// </summary>
        public double GridWidth
        {
            get { return (double) GetValue(GridWidthProperty); }
            set { SetValue(GridWidthProperty, value); }
        }

        #endregion

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var baseViewModel = DataContext as BaseBaseTypeListViewModel;
            // With a DataContext of another type or null, nothing is recorded or run; the command
            // runs only if it is a non-generic Prism DelegateCommand.
            baseViewModel?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaDoubleClick);
            (baseViewModel?.SelectCommand as Microsoft.Practices.Prism.Commands.DelegateCommand)?.Execute();
        }

        private void SelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            var baseViewModel = DataContext as BaseBaseTypeListViewModel;
            // Only records the statistic; this handler does not run SelectCommand.
            baseViewModel?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
        }
    }
}
