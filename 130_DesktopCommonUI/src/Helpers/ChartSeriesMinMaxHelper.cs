using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.DataTypes;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Common.UI.Helpers
{
    /// <summary>
    /// Class for calculating limits for x and y axis
    /// </summary>
    public class ChartSeriesMinMaxHelper
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public ChartSeriesMinMaxHelper()
        {
        }

        /// <summary>
        /// Constructor with list of points and a minimum distance between y-values.
        /// Will update the axis limits as well.
        /// </summary>
        /// <param name="newItems">List of points.</param>
        /// <param name="minDistance">Minimum distance between y-values.</param>
        public ChartSeriesMinMaxHelper(IList newItems, double minDistance = 0)
        {
            // The cache is filled first because the axis limits are computed from its values.
            this.UpdateMinMaxCache(newItems, minDistance);
            IEnumerable<SeriesMinMaxPoints> visibleCurvesMinMaxData = this.MinMaxCacheForSeries.Select(x => x.Value);
            this.UpdateAxisLimits(visibleCurvesMinMaxData);
        }

        /// <summary>
        /// Updates the axis limits
        /// </summary>
        /// <param name="visibleCurvesMinMaxData">Collection of one axis min/max values  for each curve</param>
        public void UpdateAxisLimits(IEnumerable<SeriesMinMaxPoints> visibleCurvesMinMaxData)
        {
            // Several curves may share one Y axis; each axis gets the lowest YMin and highest YMax
            // of its curves. An empty input gives no Y entries and an X range of 0 to 0.
            var axises = visibleCurvesMinMaxData.Select(minMax => minMax.AxisId).Distinct();
            var yAxisLimits = new Dictionary<string, AxisMinMaxPoints>();

            foreach (var axis in axises)
            {
                // Axis ids are distinct, so this branch is never reached for a fresh dictionary.
                if (yAxisLimits.ContainsKey(axis))
                {
                    yAxisLimits[axis] = new AxisMinMaxPoints
                    {
                        Max = visibleCurvesMinMaxData.Where(ps => ps.AxisId == axis).Max(ps => ps.YMax),
                        Min = visibleCurvesMinMaxData.Where(ps => ps.AxisId == axis).Min(ps => ps.YMin),
                    };
                }
                else
                {
                    yAxisLimits.Add(
                        axis,
                        new AxisMinMaxPoints
                        {
                            Max = visibleCurvesMinMaxData.Where(ps => ps.AxisId == axis).Max(ps => ps.YMax),
                            Min = visibleCurvesMinMaxData.Where(ps => ps.AxisId == axis).Min(ps => ps.YMin),
                        });
                }
            }

            // X limits get 2.5 % headroom; e.g. a largest X of 200 gives an axis maximum of 205.
            this.XMax = visibleCurvesMinMaxData.Select(point => point.XMax).DefaultIfEmpty().Max() * 1.025;
            double minValue = visibleCurvesMinMaxData.Select(point => point.XMin).DefaultIfEmpty().Min() * 1.025;
            // A positive minimum is pulled down to 0 so the X axis starts at the origin; a
            // negative minimum keeps its 2.5 % headroom, e.g. -40 becomes -41.
            this.XMin = minValue > 0 ? 0 : minValue;
            this.YAxisLimits = yAxisLimits;
        }

        /// <summary>
        /// Gets min/max values for each curve
        /// </summary>
        public Dictionary<string, SeriesMinMaxPoints> MinMaxCacheForSeries { get; } = new Dictionary<string, SeriesMinMaxPoints>();

        /// <summary>
        /// Gets or Sets upper limit for x axis 
        /// </summary>
        public double XMax { get; set; }

        /// <summary>
        /// Gets or Sets lower limit for x axis 
        /// </summary>
        public double XMin { get; set; }

        /// <summary>
        /// Gets or Sets limits for each y axis 
        /// </summary>
        public Dictionary<string, AxisMinMaxPoints> YAxisLimits { get; set; }

        /// <summary>
        /// empty current cache
        /// </summary>
        public void Clear()
        {
            this.MinMaxCacheForSeries.Clear();
            this.YAxisLimits = new Dictionary<string, AxisMinMaxPoints>();
        }

        /// <summary>
        /// Removes items from MinMaxCacheForSeries.
        /// </summary>
        /// <param name="list">List of items.</param>
        public void RemoveItems(IList list)
        {
            // Every item must be a PointSeries, or the cast in the foreach throws; ids not in the
            // cache are skipped.
            foreach (PointSeries series in list)
            {
                if (this.MinMaxCacheForSeries.ContainsKey(series.Id))
                {
                    this.MinMaxCacheForSeries.Remove(series.Id);
                }
            }
        }

        /// <summary>
        /// Updates MinMaxCacheForSeries with valid added series.
        /// </summary>
        /// <param name="newItems">List of items.</param>
        /// <param name="minDistance">Minimum distance between y-values.</param>
        public void UpdateMinMaxCache(IList newItems, double minDistance)
        {
            foreach (PointSeries series in newItems)
            {
                // Counting lets the first point seed all four extremes, so a series with no points
                // keeps 0 for every limit.
                int count = 0;
                double minY = 0;
                double maxY = 0;
                double minX = 0;
                double maxX = 0;

                foreach (var point in series.Points)
                {
                    if (count == 0)
                    {
                        minY = point.Y;
                        maxY = point.Y;
                        minX = point.X;
                        maxX = point.X;
                    }
                    else
                    {
                        // The else-if is sound because a value lower than the minimum cannot also
                        // exceed the maximum once both were seeded from the same first point.
                        if (point.Y < minY)
                        {
                            minY = point.Y;
                        }
                        else
                        if (point.Y > maxY)
                        {
                            maxY = point.Y;
                        }

                        if (point.X < minX)
                        {
                            minX = point.X;
                        }
                        else if (point.X > maxX)
                        {
                            maxX = point.X;
                        }
                    }

                    count++;
                }

                // A flat or nearly flat curve is widened by half of minDistance in total; e.g.
                // minDistance 2 around Y 10 gives 9.5 to 10.5. Single-point series are not
                // widened.
                if (Math.Abs(maxY - minY) < minDistance && count > 1)
                {
                    minY -= minDistance / 4;
                    maxY += minDistance / 4;
                }

                // A further 10 % of the Y span is added on top; the lower side only gets it when
                // |minY| exceeds 1, so curves starting near zero keep their lower limit.
                var interval = Math.Abs((maxY - minY) * 0.1);
                if (Math.Abs(minY) - 0 > 1)
                {
                    minY -= interval;
                }

                maxY += interval;

                // Re-adding a series with a known id replaces its cached limits instead of
                // throwing on a duplicate key.
                if (this.MinMaxCacheForSeries.ContainsKey(series.Id))
                {
                    this.MinMaxCacheForSeries[series.Id] = new SeriesMinMaxPoints
                    {
                        YMin = minY,
                        YMax = maxY,
                        XMin = minX,
                        XMax = maxX,
                        AxisId = series.AssociatedAxis,
                    };
                }
                else
                {
                    this.MinMaxCacheForSeries.Add(series.Id, new SeriesMinMaxPoints { YMin = minY, YMax = maxY, XMin = minX, XMax = maxX, AxisId = series.AssociatedAxis });
                }
            }
        }
    }
}
