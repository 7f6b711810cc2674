/*
 * Opens an enlarged, modal copy of a bound chart when the left mouse button is released over the
 * control. The handler builds a two-row grid holding a new Chart. Its axes, series and points are
 * fresh copies of the bound Chart's, while settings such as DisplayDefinitions,
 * MeasurementTemplate, Effect and the legend border are passed by reference. An optional red error
 * text goes in the second row. The grid becomes the content of a full-size, centered popup shown
 * through the static PopupService.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Controls.TranslatedText;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Commands;

namespace Desktop.Common.UI.Controls
{
    /// <summary>
    /// Interaction logic for ChartPopupButton.xaml
    /// </summary>
    public partial class ChartPopupButton : UserControl
    {
        public static readonly DependencyProperty ChartProperty = DependencyProperty.Register(
            nameof(Chart), typeof(Chart), typeof(ChartPopupButton), new PropertyMetadata(default(Chart)));

        public static readonly DependencyProperty PopupTitleIdProperty = DependencyProperty.Register(
            nameof(PopupTitleId), typeof(string), typeof(ChartPopupButton), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ErrorTextProperty = DependencyProperty.Register(
            nameof(ErrorText), typeof(string), typeof(ChartPopupButton), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty ErrorVisibilityProperty = DependencyProperty.Register(
            nameof(ErrorVisibility), typeof(Visibility), typeof(ChartPopupButton), new PropertyMetadata(Visibility.Hidden));

        public static readonly DependencyProperty ShowCursorProperty = DependencyProperty.Register(
            nameof(ShowCursor), typeof(bool), typeof(ChartPopupButton), new PropertyMetadata(false));

        public ChartPopupButton()
        {
            InitializeComponent();
        }

        private void ChartPopup_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Chart and PopupService must both be set before a click, because the displayed
            // chart's axes and series are read directly. The close command is an empty delegate.
            SizerPopupDefinition popUpDefinition = new SizerPopupDefinition()
            {
                TitleTextId = PopupTitleId,
                Size = SizerPopUpSize.Full,
                Position = SizerPopUpPosition.Center,
                HeaderButtons = SizerPopupHeaderButtons.Close,
                CloseCommand = new DelegateCommand(() => { })
            };

            Grid grid = new Grid();
            // Row 0 takes the remaining height for the chart. Row 1 sizes to the error text and
            // stays empty without one.
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            Chart chart = new Chart();
            grid.Children.Add(chart);

            // Copy the relevant properties from the displayed chart
            chart.AxisX = CopyXAxis(Chart.AxisX);
            // Each popup opened gets its own axes and series, so they are not shared with the
            // displayed chart.
            chart.AxisY = CopyYAxis(Chart.AxisY);
            chart.SeriesSource = CopySeriesSource(Chart.SeriesSource);
            chart.DisplayDefinitions = Chart.DisplayDefinitions;
            chart.MeasurementTemplate = Chart.MeasurementTemplate;
            // The popup shows a cursor if either the source chart or this button asks for one.
            chart.ShowCursor = Chart.ShowCursor || ShowCursor;
            chart.Effect = Chart.Effect;
            chart.Opacity = Chart.Opacity;
            chart.LegendBorderThickness = Chart.LegendBorderThickness;
            chart.LegendBorderBrush = Chart.LegendBorderBrush;
            Grid.SetRow(chart, 0);

            // Add error text if needed
            if (ErrorText != null)
            {
                // Only a null ErrorText skips this. An empty string still adds the control. Its
                // visibility is the ErrorVisibility value at click time and does not follow later
                // changes.
                TranslatedTextControl textControl = new TranslatedTextControl
                {
                    Foreground = new SolidColorBrush(Colors.Red),
                    FontSize = 14,
                    TextAlignment = TextAlignment.Center,
                    TextId = ErrorText,
                    Visibility = ErrorVisibility
                };
                Grid.SetRow(textControl, 1);
                grid.Children.Add(textControl);
            }

            popUpDefinition.Content = grid;

            PopupService.ShowModal(popUpDefinition);
        }

        /// <summary>
        /// A null source gives an empty list, so the popup chart always gets a non-null
        /// SeriesSource. Every item must be a PointSeries, or the cast in the loop throws.
        /// </summary>
        private IList CopySeriesSource(IList seriesSource)
        {
            List<PointSeries> seriesSourceCopy = new List<PointSeries>();

            if (seriesSource == null)
            {
                return seriesSourceCopy;
            }

            foreach (PointSeries pointSeries in seriesSource)
            {
                seriesSourceCopy.Add(CopyPointSeries(pointSeries));
            }

            return seriesSourceCopy;
        }

        /// <summary>
        /// Builds a new series from only these five properties, plus new DataPoint objects with the
        /// same X and Y. The popup's points are therefore separate objects from the displayed
        /// series' points.
        /// </summary>
        private PointSeries CopyPointSeries(PointSeries ps)
        {
            var seriesCopy = new PointSeries()
            {
                AssociatedAxis = ps.AssociatedAxis,
                Closed = ps.Closed,
                Id = ps.Id,
                IsVisible = ps.IsVisible,
                Kind = ps.Kind
            };

            List<DataPoint> newDataPoints = new List<DataPoint>();

            foreach (DataPoint dataPoint in ps.Points)
            {
                newDataPoints.Add(new DataPoint(dataPoint.X, dataPoint.Y));
            }

            seriesCopy.Points = newDataPoints;

            return seriesCopy;
        }

        /// <summary>
        /// Each Y axis gets a cloned color and rebuilt labels. The axis list itself must not be
        /// null, since there is no empty fallback as there is for series.
        /// </summary>
        private IList CopyYAxis(IList axisY)
        {
            List<Axis> axesCopy = new List<Axis>();

            foreach (Axis axis in axisY)
            {
                var axisCopy = new Axis()
                {
                    Min = axis.Min,
                    Max = axis.Max,
                    AxisColor = axis.AxisColor.Clone(),
                    Id = axis.Id,
                    Label = CloneLabel(axis.Label),
                    Unit =  CloneLabel(axis.Unit),
                    IsVisible = axis.IsVisible
                };

                axesCopy.Add(axisCopy);
            }

            return axesCopy;
        }

        /// <summary>
        /// A TranslatedTextControl label is rebuilt from its alignment and text id, so the popup
        /// axis does not hold the same control instance as the displayed chart. A null TextId
        /// becomes an empty string. Any other label object is returned and shared as it is.
        /// </summary>
        private object CloneLabel(object label)
        {
            if (label is TranslatedTextControl tt)
            {
                return new TranslatedTextControl()
                    {VerticalAlignment = tt.VerticalAlignment, HorizontalAlignment = tt.HorizontalAlignment, TextId = tt.TextId ?? string.Empty};
            }

            return label;
        }

        /// <summary>
        /// The single X axis is copied field by field, with labels rebuilt in the same way as for
        /// the Y axes.
        /// </summary>
        private Axis CopyXAxis(Axis axisX)
        {
            var axisCopy = new Axis()
            {
                Min = axisX.Min,
                Id = axisX.Id,
                Max = axisX.Max,
                AxisColor = axisX.AxisColor,
                Label = CloneLabel(axisX.Label),
                Unit = CloneLabel(axisX.Unit),
                IsVisible = axisX.IsVisible
            };
            return axisCopy;
        }

        public Chart Chart
        {
            get => (Chart) GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }

        public string PopupTitleId
        {
            get => (string) GetValue(PopupTitleIdProperty);
            set => SetValue(PopupTitleIdProperty, value);
        }

        public string ErrorText
        {
            get => (string) GetValue(ErrorTextProperty);
            set => SetValue(ErrorTextProperty, value);
        }

        public Visibility ErrorVisibility
        {
            get => (Visibility) GetValue(ErrorVisibilityProperty);
            set => SetValue(ErrorVisibilityProperty, value);
        }

        public bool ShowCursor
        {
            get => (bool) GetValue(ShowCursorProperty);
            set => SetValue(ShowCursorProperty, value);
        }

        /// <summary>
        /// Static, so one service is shared by every ChartPopupButton and must be assigned before
        /// any popup opens.
        /// </summary>
        public static ISizerPluginPopUpService PopupService { get; set; }
    }
}
