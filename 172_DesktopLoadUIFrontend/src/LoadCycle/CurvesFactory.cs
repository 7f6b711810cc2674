/*
 * Builds the two chart series, speed and load, that preview a load cycle, either from a
 * discretized load sampled at a fixed DeltaT or from load segments that each carry their own
 * duration. CreateDiscretizedLoadCurve is the entry point for discretized data. Up to MaxPoints
 * sections it copies every section. Above that it first tries TrySimpleReduce, which keeps only
 * the points where a value changes, and falls back to CreateReducedDiscretizedLoadCurve, which
 * averages fixed-size intervals. CreateLoadCycleCurve can thin segments by keeping every d-th one,
 * and the empty variants return the same two series with no points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Load.DomainModel.LoadCycle.DomainObjects;

using Cyravex.Base.Ui.Controls;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public static class CurvesFactory
    {
        /// <summary>
        /// Upper bound on points per series for the discretized paths; it sets the threshold for
        /// reducing, the interval size for averaging and the initial capacity of the point lists.
        /// </summary>
        private const int MaxPoints = 2560;

        /// <summary>
        /// Versucht eine einfache Reduktion der Punkte, die nicht komplex
        /// parallelisiert werden kann. Hierbei werden reihenfolgetreu
        /// immer 2 Werte übernommen, damit die "maximalen Werte" nicht weichen.
        /// </summary>
        private static bool TrySimpleReduce(DiscretizedLoad discreizedLoad, out IList<PointSeries> result)
        {
            // Teilergebnisse auslagern auf dynamische Liste
            var res = new List<PointSeries>(2);

            var speedPoints = new List<DataPoint>(MaxPoints);
            var loadPoints = new List<DataPoint>(MaxPoints);

            double accum = 0;

            const int d = 1; // dreicksfaktor

            // Both series start from the first section's values, so at least one section must
            // exist; CreateDiscretizedLoadCurve only calls this method with more than MaxPoints
            // sections.
            double avgSpeedEntry = discreizedLoad.DiscretizedSections.AverageWorkSpeed[0];
            double effectiveLoadEntry = discreizedLoad.DiscretizedSections.EffectiveWorkLoad[0];

            // Startwerte aufnehmen
            speedPoints.Add(new DataPoint(accum, avgSpeedEntry));
            loadPoints.Add(new DataPoint(accum, effectiveLoadEntry));

            double currentAvgSpeed = 0;
            double currentEffectiveLoad = 0;

            // Trace with DeltaT 0.1 and speeds 10, 10, 20: sections 0 and 1 match the entry value
            // and add nothing while accum grows to 0.2; section 2 differs and adds (0.2, 10) then
            // (0.2, 20), a vertical step that holds the old level until the change.
            for (int i = 0; i < discreizedLoad.NumberOfSections; i += d)
            {
                currentAvgSpeed = discreizedLoad.DiscretizedSections.AverageWorkSpeed[i];
                currentEffectiveLoad = discreizedLoad.DiscretizedSections.EffectiveWorkLoad[i];

                // In the last ten sections every value is taken as it is, so the curve reaches the
                // end of the data even where the values stay constant and no change would add a
                // point.
                if (i >= discreizedLoad.NumberOfSections - 10)
                {
                    speedPoints.Add(new DataPoint(accum, currentAvgSpeed));
                    loadPoints.Add(new DataPoint(accum, currentEffectiveLoad));
                }
                else
                {
                    // A point pair is added only on a change, and the entry value then moves on,
                    // so the next comparison is against the last level that was drawn.
                    if (Siemens.Sizer.Significance.Compare.Double.IsEqual(currentAvgSpeed, avgSpeedEntry) == false)
                    {
                        speedPoints.Add(new DataPoint(accum, avgSpeedEntry));
                        speedPoints.Add(new DataPoint(accum, currentAvgSpeed));
                        avgSpeedEntry = currentAvgSpeed;
                    }

                    if (Siemens.Sizer.Significance.Compare.Double.IsEqual(currentEffectiveLoad, effectiveLoadEntry) == false)
                    {
                        loadPoints.Add(new DataPoint(accum, effectiveLoadEntry));
                        loadPoints.Add(new DataPoint(accum, currentEffectiveLoad));
                        effectiveLoadEntry = currentEffectiveLoad;
                    }
                }

                // Time advances one DeltaT per section whether or not a point was added, so each x
                // value stays tied to its section index.
                accum += discreizedLoad.DeltaT * d;

                // Checked after every section: as soon as either series exceeds MaxPoints, the
                // attempt stops with an empty list and false, and CreateDiscretizedLoadCurve
                // switches to interval averaging.
                if (speedPoints.Count > MaxPoints || loadPoints.Count > MaxPoints)
                {
                    // Vorerst wird mit einer leeren Liste in der Lastkollektivvorschau angezeigt, dass keine Diagramm angezeigt werden kann,
                    // aber zumindest darf es keine Exception zu diesem Zweck mehr geben und der Prozess muss sicher beendet werden können.
                    result = [];
                    return false;
                }
            }

            // Uses the same Ids and kinds as the other discretized builders, with speed first and
            // load second in the returned list.
            var speedSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Speed_Discretized",
                Kind = "GreenConnected",
                IsVisible = true,    
                Points = speedPoints
            };

            var loadSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Torque_Discretized",
                Kind = "BlueConnected",
                IsVisible = true,    
                Points = loadPoints,
            };
            res.Add(speedSeries);
            res.Add(loadSeries);

            result = res;

            return true;
        }

        /// <summary>
        /// Hier wird pro Intervall der Mittelwert der Punkte gebildet
        /// und als ein Punkt übernommen.
        /// </summary>
        public static IList<PointSeries> CreateReducedDiscretizedLoadCurve(DiscretizedLoad discreizedLoad)
        {
            // Teilergebnisse auslagern auf dynamische Liste
            var result = new List<PointSeries>(2);

            var speedPoints = new List<DataPoint>(MaxPoints);
            var loadPoints = new List<DataPoint>(MaxPoints);

            // Intervall in das die Messpunkte aufgeteilt werden
            int STEP = (int)Math.Ceiling(discreizedLoad.NumberOfSections / (double)MaxPoints);
            // With 6000 sections, STEP is ceil(6000 / 2560) = 3, which gives at most 2000 averaged
            // points spaced 3 DeltaT apart on the time axis.
            double STEP_DUR = STEP * discreizedLoad.DeltaT;

            double accum = 0.0;

            // kleiner Cache, damit die Punkte des Intervalls gesammelt werden können.
            var avgSpeedCache = new List<double>(STEP);
            var effectiveloadCache = new List<double>(STEP);

            // step counts the values held in the caches; starting at 0 means the first interval
            // collects sections 0 to STEP-1 before its average is taken.
            int step = 0;
            for (int i = 0; i < discreizedLoad.NumberOfSections; i++)
            {
                // Once the caches hold STEP values, their means (spMin and loadMin hold averages)
                // become one point at the interval's start time; the current section then opens
                // the next interval, so after the increment below step is 1.
                if (step == STEP)
                {
                    var spMin = avgSpeedCache.Average();
                    var loadMin = effectiveloadCache.Average();

                    speedPoints.Add(new DataPoint(accum, spMin));
                    loadPoints.Add(new DataPoint(accum, loadMin));

                    avgSpeedCache.Clear();
                    effectiveloadCache.Clear();

                    avgSpeedCache.Add(discreizedLoad.DiscretizedSections.AverageWorkSpeed[i]);
                    effectiveloadCache.Add(discreizedLoad.DiscretizedSections.EffectiveWorkLoad[i]);

                    step = 0;
                    accum += STEP_DUR;
                }
                else
                {
                    avgSpeedCache.Add(discreizedLoad.DiscretizedSections.AverageWorkSpeed[i]);
                    effectiveloadCache.Add(discreizedLoad.DiscretizedSections.EffectiveWorkLoad[i]);
                }

                step++;
            }

            var speedSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Speed_Discretized",
                Kind = "GreenConnected",
                IsVisible = true,
                
                Points = speedPoints
            };

            var loadSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Torque_Discretized",
                Kind = "BlueConnected",
                IsVisible = true,    
                Points = loadPoints,
            };

            result.Add(speedSeries);
            result.Add(loadSeries);

            return result;
        }

        /// <summary>
        /// Punkt für Punkt übernehmen (alter Workaround), dafür alle sichtbaren Punkte übernehmen.
        /// </summary>
        public static IList<PointSeries> CreateDiscretizedLoadCurve(DiscretizedLoad discreizedLoad)
        {
            // Above MaxPoints, the change-only reduction is tried first because it keeps the
            // section values themselves; interval averaging is used only if that reduction would
            // still exceed MaxPoints.
            if (discreizedLoad.NumberOfSections > MaxPoints)
            {
                if (TrySimpleReduce(discreizedLoad, out var reducedValue))
                {
                    return reducedValue;
                }

                return CreateReducedDiscretizedLoadCurve(discreizedLoad);
            }

            var result = new List<PointSeries>(2);

            // NumberOfSections is cast to int only for the list capacity; the loop adds exactly
            // one point per section.
            var speedPoints = new List<DataPoint>((int)discreizedLoad.NumberOfSections);
            var loadPoints = new List<DataPoint>((int)discreizedLoad.NumberOfSections);

            double accum = 0.0;

            int d = 1; // dreicksfaktor

            for (int i = 0; i < discreizedLoad.NumberOfSections; i += d)
            {
                speedPoints.Add(new DataPoint(accum, discreizedLoad.DiscretizedSections.AverageWorkSpeed[i]));
                loadPoints.Add(new DataPoint(accum, discreizedLoad.DiscretizedSections.EffectiveWorkLoad[i]));
                // The x value of section i is i times DeltaT, starting at 0.
                accum += discreizedLoad.DeltaT * d;
            }

            var speedSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Speed_Discretized",
                Kind = "GreenConnected",
                IsVisible = true,    
                Points = speedPoints
            };

            var loadSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Torque_Discretized",
                Kind = "BlueConnected",
                IsVisible = true,    
                Points = loadPoints,
            };

            result.Add(speedSeries);
            result.Add(loadSeries);

            return result;
        }

        /// <summary>
        /// Plots each segment as a start point and an end point on a time axis built from the
        /// running sum of segment durations; speed is multiplied by 60 and gearRatio, and load is
        /// divided by gearRatio.
        /// </summary>
        public static IList<PointSeries> CreateLoadCycleCurve(
            LoadCycleData loadCycle,
            bool ReduceEnabled,
            double gearRatio = 1)
        {
            // Teilergebnisse auslagern auf dynamische Liste
            var result = new List<PointSeries>(2);

            var speedPoints = new List<DataPoint>(loadCycle.Load.LoadSegments.Count);
            var loadPoints = new List<DataPoint>(loadCycle.Load.LoadSegments.Count);

            double accum = 0;

            int d = 1; // dreicksfaktor

            // With reduction enabled and more than 4096 segments, integer division gives a d that
            // keeps about 2048 segments: 10000 segments give d = 4, keeping 2500 segments and 5000
            // points per series; otherwise d stays 1 and every segment is kept.
            if (loadCycle.Load.LoadSegments.Count > 4096 & ReduceEnabled)
            {
                d = loadCycle.Load.LoadSegments.Count / 2048;
            }

            for (int i = 0; i < loadCycle.Load.LoadSegments.Count; i++)
            {
                // A kept segment adds two points, at its start and end times; a skipped segment
                // adds none but still advances accum, so later points keep their true times and
                // the line joins kept segments across the gaps.
                if (i % d == 0)
                {
                    // Speed
                    speedPoints.Add(new DataPoint(accum, loadCycle.Load.LoadSegments[i].StartSpeed * 60 * gearRatio));
                    loadPoints.Add(new DataPoint(accum, loadCycle.Load.LoadSegments[i].StartEffect / gearRatio));
                    accum += loadCycle.Load.LoadSegments[i].Duration;
                    speedPoints.Add(new DataPoint(accum, loadCycle.Load.LoadSegments[i].EndSpeed * 60 * gearRatio));
                    loadPoints.Add(new DataPoint(accum, loadCycle.Load.LoadSegments[i].EndEffect / gearRatio));
                }
                else
                {
                    accum += loadCycle.Load.LoadSegments[i].Duration;
                }
            }

            var speedSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Speed",
                Kind = "GreenConnected",
                IsVisible = true,
                
                Points = speedPoints
            };

            var loadSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Torque",
                Kind = "BlueConnected",
                IsVisible = true,
                Points = loadPoints
            };

            result.Add(speedSeries);
            result.Add(loadSeries);

            return result;
        }

        /// <summary>
        /// Returns both discretized series, speed then load, with the same Ids and kinds as the
        /// filled builders but no points.
        /// </summary>
        public static IList<PointSeries> CreateEmptyDiscretizedLoadCurve()
        {
            // Teilergebnisse auslagern auf dynamische Liste
            var result = new List<PointSeries>(2);

            var speedPoints = new List<DataPoint>();
            var loadPoints = new List<DataPoint>();

            var speedSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Speed_Discretized",
                Kind = "GreenConnected",
                IsVisible = true,
                
                Points = speedPoints
            };

            var loadSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Torque_Discretized",
                Kind = "BlueConnected",
                IsVisible = true,
                Points = loadPoints
            };

            result.Add(speedSeries);
            result.Add(loadSeries);

            return result;
        }

        /// <summary>
        /// Returns both non-discretized series, using the Ids and kinds of CreateLoadCycleCurve,
        /// with no points.
        /// </summary>
        public static IList<PointSeries> CreateEmptyLoadCycleCurve()
        {
            // Teilergebnisse auslagern auf dynamische Liste
            var result = new List<PointSeries>(2);

            var speedPoints = new List<DataPoint>();
            var loadPoints = new List<DataPoint>();

            var speedSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Speed",
                Kind = "GreenConnected",
                IsVisible = true,
                
                Points = speedPoints
            };

            var loadSeries = new PointSeries
            {
                Id = "ID_LoadCycle_Curve_Torque",
                Kind = "BlueConnected",
                IsVisible = true,    
                Points = loadPoints
            };
            result.Add(speedSeries);
            result.Add(loadSeries);

            return result;
        }
    }
}
