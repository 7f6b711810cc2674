/*
 * Builds the point list for an arrow drawn as a chart series: a shaft from start to end, plus two
 * barbs at the end when the shaft is exactly vertical or horizontal. Barb size is a fraction of
 * the axis spans, so the heads keep the same proportion to the plot whatever the scale.
 */
using C1.WPF.C1Chart;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Controls
{
    internal static class GeometryGenerator
    {
        /// <summary>
        /// Returns two points for a diagonal shaft and six for an axis-aligned one. The axes must
        /// already hold their final Min and Max.
        /// </summary>
        public static IEnumerable<ChartDataPoint> CreateArrow(Axis yAxis, Axis xAxis, Point startPoint, Point endPoint)
        {
            var chartDataPoints = new List<ChartDataPoint>();

            chartDataPoints.Add(new ChartDataPoint(startPoint.X, startPoint.Y));
            chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));

            // Vertical shaft: the barbs reach back toward the start by 9% of the y span and
            // sideways by 3.3% of the x span. Example: x span 100, y span 25, shaft pointing down
            // to (40, 0): the barbs end at (36.7, 2.25) and (43.3, 2.25).
            if (Math.Abs(startPoint.X - endPoint.X) < 0.00001)
            {
                var arrowTipAbsOffsetX = 0.033 * (xAxis.Max - xAxis.Min);
                var arrowTipAbsOffsetY = 0.09 * (yAxis.Max - yAxis.Min);

                if (startPoint.Y > endPoint.Y)
                {
                    // The tip is repeated before each barb so that a line drawn through the points
                    // in order returns to the tip instead of joining one barb to the other.
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X - arrowTipAbsOffsetX, endPoint.Y + arrowTipAbsOffsetY));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X + arrowTipAbsOffsetX, endPoint.Y + arrowTipAbsOffsetY));
                }
                else
                {
                    // This branch also handles a start point equal to the end point, and draws
                    // barbs below the tip.
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X - arrowTipAbsOffsetX, endPoint.Y - arrowTipAbsOffsetY));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X + arrowTipAbsOffsetX, endPoint.Y - arrowTipAbsOffsetY));
                }
            }
            else if (Math.Abs(startPoint.Y - endPoint.Y) < 0.00001)
            {
                // Horizontal shaft: the proportions swap, so the barbs reach back along x by 9% of
                // the x span and sideways by 3.3% of the y span.
                var arrowTipAbsOffsetX = 0.09 * (xAxis.Max - xAxis.Min);
                var arrowTipAbsOffsetY = 0.033 * (yAxis.Max - yAxis.Min);

                // A leftward arrow gets its barbs to the right of the tip, pointing back toward
                // the start.
                if (startPoint.X > endPoint.X)
                {
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X + arrowTipAbsOffsetX, endPoint.Y - arrowTipAbsOffsetY));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X + arrowTipAbsOffsetX, endPoint.Y + arrowTipAbsOffsetY));
                }
                else
                {
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X - arrowTipAbsOffsetX, endPoint.Y - arrowTipAbsOffsetY));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X, endPoint.Y));
                    chartDataPoints.Add(new ChartDataPoint(endPoint.X - arrowTipAbsOffsetX, endPoint.Y + arrowTipAbsOffsetY));
                }
            }

            // A shaft that is neither vertical nor horizontal within 0.00001 is returned with no
            // head.
            return chartDataPoints;
        }
    }
}
