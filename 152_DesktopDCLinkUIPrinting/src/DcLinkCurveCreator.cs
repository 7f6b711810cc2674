/*
 * Turns a PowerData object into a printable power chart with a translated header. GetChartData
 * first samples the power values into time/power points over one cycle with GetCurvePoints. It
 * then builds and renders the chart through the current thread's dispatcher. CreateTotalPowerChart
 * makes one power series in kW against time and hands it to the base class's CreateChartControl at
 * a fixed size. The axis label properties describe the single power axis "Y0" and the time axis
 * "X".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.UI.Frontend.ChartControl;
using Cyravex.Base.Ui.Controls;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.UI.Printing
{
    public class DcLinkCurveCreator : CurveCreatorBase, ICurveCreator
    {
        /// <summary>
        /// Width and height are the chart control size used in CreateTotalPowerChart.
        /// CurveResolution is passed to RenderToByteArray.
        /// </summary>
        private const int CurveWidth = 1050;
        private const int CurveHeight = 236;
        private const int CurveResolution = 192;

        private readonly IFormatHelper _formatHelper;

        protected override Dictionary<string, AxisLabel> AxisYLabels
        {
            get
            {
                return new Dictionary<string, AxisLabel>
                {
                    { "ID_Power", new AxisLabel { LabelId = "ID_Power", AssociatedAxis = "Y0", UnitId = "ID_Power_kW" } }
                };
            }
        }

        protected override AxisLabel AxisXLabel
        {
            get
            {
                return new AxisLabel { LabelId = "ID_Time", AssociatedAxis = "X", UnitId = "ID_Time_second" };
            }
        }

        public DcLinkCurveCreator(IFormatHelper formatHelper)
        {
            _formatHelper = formatHelper;
        }

        public ChartData GetChartData(object data, double commonDeltaTForCalculatedPowerData)
        {
            // Any input that is not a PowerData, including null, yields null rather than an
            // exception.
            var powerData = data as PowerData;
            if (powerData == null)
            {
                return null;
            }

            PowerCurves powerCurve = GetCurvePoints(powerData, commonDeltaTForCalculatedPowerData);
            ChartData chartData = null;

            // Invoke on the calling thread's own dispatcher runs the delegate synchronously, so
            // chartData is assigned before the return below.
            Dispatcher.CurrentDispatcher.Invoke(new Action(() =>
            {
                var result = new ChartData();
                result.HeaderText = _formatHelper.GetTranslatedText("ID_Printing_DcLink_PowerCurvesHeader");
                result.Chart = _formatHelper.RenderToByteArray(
                    new Func<object>(() => CreateTotalPowerChart(powerCurve.PowerCurve)),
                    CurveResolution);
                chartData = result;
            }));

            return chartData;
        }

        /// <summary>
        /// Emits one point every commonDelta seconds from 0 while time stays below CycleTime,
        /// cycling through PowerValues. For example, CycleTime 1, delta 0.25 and values [a,b,c]
        /// give (0,a), (0.25,b), (0.5,c), (0.75,a). With no values, the curve is empty.
        /// </summary>
        private PowerCurves GetCurvePoints(PowerData powerData, double commonDeltaTForCalculatedPowerData)
        {
            var powerCurves = new PowerCurves(string.Empty, new List<CurvePoint2D>());
            double cycleTime = powerData.CycleTime;

            if (powerData.PowerValues.Any())
            {
                double time = 0d;
                int index = 0;
                while (time < cycleTime)
                {
                    powerCurves.PowerCurve.Add(new CurvePoint2D(time, powerData.PowerValues[index]));
                    time += commonDeltaTForCalculatedPowerData;
                    if (index != powerData.PowerValues.Count - 1)
                    {
                        index++;
                    }
                    else
                    {
                        // After the last value, sampling wraps back to the first, so a short value
                        // list repeats across the cycle.
                        index = 0;
                    }
                }
            }

            return powerCurves;
        }

        private Chart CreateTotalPowerChart(List<CurvePoint2D> curvePoints)
        {
            if (curvePoints == null)
            {
                return null;
            }

            var seriesList = new List<PointSeries>();
            var dataPoints = new List<DataPoint>();

            foreach (CurvePoint2D curvePoint in curvePoints)
            {
                // Each Y value is divided by 1000, so 2500 is plotted as 2.5 in the kW unit of the
                // power axis.
                dataPoints.Add(new DataPoint(curvePoint.X, curvePoint.Y / 1000d));
            }

            // Id and AssociatedAxis match the key and axis of the AxisYLabels entry.
            var series = new PointSeries
            {
                Id = "ID_Power",
                IsVisible = true,
                AssociatedAxis = "Y0",
                Points = dataPoints,
                Kind = "GreenConnected2"
            };
            seriesList.Add(series);

            Chart chart = CreateChartControl(seriesList, CurveWidth, CurveHeight);
            chart.LegendPlacement = LegendPlacement.BottomRight;
            return chart;
        }
    }
}
