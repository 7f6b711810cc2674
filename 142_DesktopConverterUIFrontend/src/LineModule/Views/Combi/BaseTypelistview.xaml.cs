/*
 * Code-behind for a base type list with a filter popup: a button toggles the popup, it stays open
 * while keyboard focus is inside the view or the popup, and it is repositioned whenever the
 * hosting window moves or resizes. Loaded finds the window holding the filter canvas and hooks its
 * move and size events, and the canvas's Unloaded unhooks them. Double-click and the select button
 * record a usage statistic through the view model in DataContext, and double-click also runs its
 * select command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Controls;
using Desktop.Converter.UI.Frontend.Common.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Frontend.LineModule.Views.Combi
{
    /// <summary>
    /// Interaction logic for BaseTypeListView.xaml
    /// </summary>
    public partial class BaseTypeListView
    {
        #region Fields

        /// <summary>
        /// Registered with no metadata, so the width reads 0.0 until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty GridWidthProperty = DependencyProperty.Register(
            nameof(GridWidth), typeof(double), typeof(BaseTypeListView));

        /// <summary>
        /// Set on Loaded and cleared when the filter canvas unloads; the window's move and size
        /// handlers are attached only while this is non-null.
        /// </summary>
        private Window _filterCanvasWindow;

        #endregion Fields

        #region Constructors

        public BaseTypeListView()
        {
            InitializeComponent();

            Loaded += BaseTypeListView_Loaded;
            Unloaded += BaseTypeListView_Unloaded;

            FilterCanvas.Unloaded += FilterCanvas_Unloaded;
            IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;
        }

        #endregion Constructors

        #region Properties

        public double GridWidth
        {
            get => (double)GetValue(GridWidthProperty);
            set => SetValue(GridWidthProperty, value);
        }

        #endregion Properties

        #region Methods

        private void BaseTypeListView_Loaded(object sender, RoutedEventArgs e)
        {
            _filterCanvasWindow = Window.GetWindow(FilterCanvas);

            // Removing before adding leaves exactly one subscription, whether the handler came
            // from the constructor or was removed by an earlier Unloaded.
            IsKeyboardFocusWithinChanged -= MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            IsKeyboardFocusWithinChanged += MyBaseTypeListView_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged -= FilterPopup_IsKeyboardFocusWithinChanged;
            FilterPopup.IsKeyboardFocusWithinChanged += FilterPopup_IsKeyboardFocusWithinChanged;

            // Window.GetWindow returns null when the canvas is not in a window's tree, and then
            // the popup is not repositioned on move or resize.
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged += FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged += FilterCanvasWindowSizeChanged;
            }
        }

        private void FilterCanvas_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_filterCanvasWindow != null)
            {
                _filterCanvasWindow.LocationChanged -= FilterCanvasWindowLocationChanged;
                _filterCanvasWindow.SizeChanged -= FilterCanvasWindowSizeChanged;
            }

            _filterCanvasWindow = null;
        }

        private void TriggerRecalculationOfTheFilterPopUpPosition()
        {
            // A WPF popup does not follow its target when the window moves; changing the offset
            // makes it recompute its position, and restoring it keeps the net offset, e.g. 10
            // becomes 11 and then 10 again.
            var oldValue = FilterPopup.HorizontalOffset;
            FilterPopup.HorizontalOffset = oldValue + 1;
            FilterPopup.HorizontalOffset = oldValue;
        }

        private void FilterCanvasWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            TriggerRecalculationOfTheFilterPopUpPosition();
        }

        private void FilterCanvasWindowLocationChanged(object sender, System.EventArgs e)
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
            // StaysOpen is true while focus is anywhere in the view or the popup, so an outside
            // click closes it only after focus has left both.
            FilterPopup.StaysOpen = IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        private void MyBaseTypeListView_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Same rule as the popup's handler, so a focus change on either side re-evaluates it.
            FilterPopup.StaysOpen = IsKeyboardFocusWithin || FilterPopup.IsKeyboardFocusWithin;
        }

        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            FilterPopup.IsOpen = !FilterPopup.IsOpen;
        }

        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // If DataContext is not this view model type, both the statistic and the command are
            // skipped.
            var viewModel = DataContext as BaseBaseTypeListViewModel;
            viewModel?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaDoubleClick);

            ((DelegateCommand)viewModel?.SelectCommand)?.Execute();
        }

        /// <summary>
        /// Only records the statistic; no selection command is run in this handler.
        /// </summary>
        private void SelectButton_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as BaseBaseTypeListViewModel)?.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
        }

        #endregion Methods
    }
}
