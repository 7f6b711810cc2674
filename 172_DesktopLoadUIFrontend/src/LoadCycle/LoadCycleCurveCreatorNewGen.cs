/*
 * Renders a discretized load as a chart image with a translated header. GetChartData builds the
 * point series through CurvesFactory and lets the base class create the chart, which then gets its
 * legend moved to the right. The format helper renders that chart at 1050 by 350 with resolution
 * 192 into bytes.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.UI.Frontend.ChartControl;
using Desktop.Load.Infrastructure;
using Cyravex.Base.Ui.Controls;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public class LoadCycleCurveCreatorNewGen : CurveCreatorBase, ILoadCycleCurveCreator
    {
        private const int CurveWidth = 1050;
        private const int CurveHeight = 350;
        private const int CurveResolution = 192;
        private readonly IFormatHelper _formatHelper;

        protected override double MinDistance => 0.5;

        /// <summary>
        /// These are the same two axes as in LoadCycleCurveCreator, and a new dictionary is built
        /// on each read.
        /// </summary>
        protected override Dictionary<string, AxisLabel> AxisYLabels => new Dictionary<string, AxisLabel>()
        {
            {
                "ID_LoadCycle_Curve_Speed_Discretized",
                new AxisLabel {
                    AssociatedAxis = "Y0",
                    LabelId = "ID_LoadCycle_Curve_Curve_Axis_Speed",
                    UnitId = "ID_rpm"}
            },
            {
                "ID_LoadCycle_Curve_Torque_Discretized",
                new AxisLabel {
                    AssociatedAxis = "Y1",
                    LabelId = "ID_LoadCycle_Curve_Curve_Axis_Torque",
                    UnitId = "ID_NewtonMeters"}
            }
        };

        public LoadCycleCurveCreatorNewGen(IFormatHelper formatHelper)
        {
            _formatHelper = formatHelper;
        }

        public ChartData GetChartData(object data, string headerId)
        {
            // Any input other than a DiscretizedLoad returns null.
            if (!(data is DiscretizedLoad discreizedLoad))
            {
                return null;
            }
            ChartData chartData = null;
            // Wen be need a curve in the same thread as the binding we should take the global Main thread dispatcher
            // instead if  Dispatcher.CurrentDispatcher.
            Dispatcher.CurrentDispatcher.Invoke(() =>
            {
                // Invoke runs synchronously, so chartData is set before the return below. The
                // chart is built inside the render callback, so the format helper decides when it
                // is created.
                chartData = new ChartData
                {
                    HeaderText = _formatHelper.GetTranslatedText(headerId),
                    Chart = _formatHelper.RenderToByteArray(
                        () => CreateChart(
                        GetPointSeries(discreizedLoad),
                        CurveWidth,
                        CurveHeight),
                    CurveResolution)
                };
            });
            return chartData;
        }

        /// <summary>
        /// Builds the base chart, then places the legend on the right with a 1-unit black border.
        /// </summary>
        private Chart CreateChart(IList<PointSeries> pointSeries, double width, double height)
        {
            Chart chart = base.CreateChartControl(pointSeries, width, height);

            chart.LegendPlacement = LegendPlacement.Right;
            chart.LegendBorderBrush = Brushes.Black;
            chart.LegendBorderThickness = new Thickness(1);

            return chart;
        }

        private IList<PointSeries> GetPointSeries(DiscretizedLoad discreizedLoad)
        {
            return CurvesFactory.CreateDiscretizedLoadCurve(discreizedLoad);
        }
    }
}
