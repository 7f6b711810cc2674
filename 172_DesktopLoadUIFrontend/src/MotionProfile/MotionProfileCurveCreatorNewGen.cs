/*
 * Builds WPF chart controls for a motion profile and its drive-train views from named point
 * curves. Each public Create...Chart method picks a fixed set of curve keys from
 * MotionProfileCurveProperties and passes that dictionary to CreateChartForSpecificInputs. The
 * motor shaft chart can instead rebuild its curves from per-segment load data by chaining
 * piecewise functions over time and sampling them. CreateSeries turns each entry into a
 * PointSeries whose Id, Kind and axis name depend on the key and on which other keys are present.
 * The CreateAxisY and CreateDisplayDefinitions overrides resolve those Ids through AxisYLabels and
 * those Kinds, including the separator styles built from the static XAML template strings. Every
 * selector includes both separator curves, which are drawn unconnected on a hidden "Dummy" axis
 * and are never thinned by OptimizeCurve.
 */
using System.Windows.Markup;
using Desktop.Common.UI;
using Desktop.Common.UI.Frontend.ChartControl;
using Desktop.Load.UI.PrintingNewGen;
using Cyravex.Base.Ui.Controls;
using DataPoint = Cyravex.Base.Ui.Controls.DataPoint;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Printing;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Load.DomainModel.LoadCycle.Constants;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Load.DomainServices.MotionProfile;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Frontend;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using ValueRange = Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data.ValueRange;

namespace Desktop.Load.UI.Frontend.MotionProfile
{
    /// <summary>
    /// This class can used to update the given chart or to create a new one of the motion profile data
    /// </summary>
    public class MotionProfileCurveCreatorNewGen : CurveCreatorBase, IMotionProfileCurveCreator
    {
        /// <summary>
        /// Static XAML text for the separator series, built once per type by
        /// ChartHelper.GetTemplateText from a template kind, a name and an attribute string. The
        /// two separator entries get a thicker dashed stroke and the two segment entries a gray
        /// one. The strings are parsed into templates only in CreateDisplayDefinitions.
        /// </summary>
        private static readonly string SeparatorSymbolTemplate = ChartHelper.GetTemplateText("ControlTemplate", "SeparatorStatic", "StrokeThickness=\"2\" StrokeDashArray=\"3\"");
        private static readonly string SegmentSymbolTemplate = ChartHelper.GetTemplateText("ControlTemplate", "SeparatorStatic", "Stroke=\"Gray\"");
        private static readonly string SeparatorLegendItemTemplate = ChartHelper.GetTemplateText("DataTemplate", "Separator", "StrokeThickness=\"2\" StrokeDashArray=\"3\"");
        private static readonly string SegmentLegendItemTemplate = ChartHelper.GetTemplateText("DataTemplate", "Separator", "Stroke=\"Gray\"");

        /// <summary>
        /// Maps each series Id set by CreateSeries to the axis name whose min/max data CreateAxisY
        /// looks up, and to its label id. Several Ids share an axis: distance, angle and speed all
        /// use "Y0", and both separator Ids use "Dummy", the axis CreateAxisY hides. The expression
        /// body builds a new dictionary on every access, so changes made to a returned instance are
        /// not kept.
        /// </summary>
        protected override Dictionary<string, AxisLabel> AxisYLabels => new()
        {
            { "ID_Chart_Distance", new AxisLabel { AssociatedAxis = "Y0", LabelId = "ID_Chart_Distance" } },
            { "ID_Chart_Angle", new AxisLabel { AssociatedAxis = "Y0", LabelId = "ID_Chart_Angle" } },
            { "ID_Chart_Velocity", new AxisLabel { AssociatedAxis = "Y1", LabelId = "ID_Chart_Velocity" } },
            { "ID_Chart_Acceleration", new AxisLabel { AssociatedAxis = "Y2", LabelId = "ID_Chart_Acceleration" } },
            { "ID_Chart_Angular_Velocity", new AxisLabel { AssociatedAxis = "Y1", LabelId = "ID_Chart_Angular_Velocity" } },
            { "ID_Chart_Angular_Acceleration", new AxisLabel { AssociatedAxis = "Y2", LabelId = "ID_Chart_Angular_Acceleration" } },
            { "ID_Chart_Speed", new AxisLabel { AssociatedAxis = "Y0", LabelId = "ID_Chart_Speed" } },
            { "ID_Chart_Torque", new AxisLabel { AssociatedAxis = "Y1", LabelId = "ID_Chart_Torque" } },
            { "ID_Chart_ElectricalTorque", new AxisLabel { AssociatedAxis = "Y1", LabelId = "ID_Chart_ElectricalTorque" } },
            { "ID_Chart_Jerk", new AxisLabel { AssociatedAxis = "Y3", LabelId = "ID_Chart_Jerk" } },
            { "ID_Chart_Angular_Jerk", new AxisLabel { AssociatedAxis = "Y3", LabelId = "ID_Chart_Angular_Jerk" } },
            { "ID_Chart_Separator", new AxisLabel { AssociatedAxis = "Dummy", LabelId = "ID_Chart_Separator" } },
            { "ID_Chart_SegmentSeparator", new AxisLabel { AssociatedAxis = "Dummy", LabelId = "ID_Chart_SegmentSeparator" } },
        };

        public Cyravex.Base.Ui.Controls.Chart CreateMotionProfileChart(MotionProfileCurveProperties curveProperties)
        {
            // Null properties yield no chart at all rather than an empty one.
            if (curveProperties == null)
            {
                return null;
            }

            // Keys missing from MotionProfileCurves are simply absent from the result. The filter
            // never adds empty placeholders, so the chart shows only the curves that exist.
            string[] selector = ["LocationCurve", "SpeedCurve", "AccelerationCurve", "JerkCurve", "Separator", "SegmentSeparator"];
            var curveDataCollection = curveProperties.MotionProfileCurves
                .Where(x => selector.Contains(x.Key))
                .ToDictionary(x => x.Key, x => x.Value);

            var chart = this.CreateChartForSpecificInputs(curveProperties.Width, curveProperties.Height, curveProperties.ModelType, curveDataCollection);
            return chart;
        }

        public Cyravex.Base.Ui.Controls.Chart CreateMotorShaftChart(MotionProfileCurveProperties curveProperties)
        {
            if (curveProperties == null)
            {
                return null;
            }

            // A hidden motor output also yields null, so callers must handle null for both this
            // case and missing properties.
            if (!curveProperties.IsMotorOutputVisible())
            {
                return null;
            }

            // With load distribution active, the electrical torque curve is left out of the
            // selection. It is then dropped both from the stored curves and from the recomputed
            // ones.
            string[] selector = curveProperties.IsLoadDistributionActive
                ? ["MotorShaftSpeedCurve", "MotorShaftTorqueCurve", "Separator", "SegmentSeparator"]
                : ["MotorShaftSpeedCurve", "MotorShaftTorqueCurve", "MotorShaftElectricalTorqueCurve", "Separator", "SegmentSeparator"];
            // For a geared motor with a selected motor, the shaft curves are recomputed from
            // MotorLoadData, and the stored separator curves are passed through. Otherwise the
            // stored curves are filtered directly. If MotorLoadData is null, the recomputed
            // dictionary is empty and the chart gets no series.
            var curveDataCollection = curveProperties.IsGearedMotor && curveProperties.IsMotorSelected
                ? this.CreateMotorOutputSeries(curveProperties.MotorLoadData, curveProperties.MotionProfileCurves.GetValueOrDefault("Separator"), curveProperties.MotionProfileCurves.GetValueOrDefault("SegmentSeparator")).Where(x => selector.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value)
                : curveProperties.MotionProfileCurves.Where(x => selector.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value);

            var chart = this.CreateChartForSpecificInputs(curveProperties.Width, curveProperties.Height, curveProperties.ModelType, curveDataCollection);
            return chart;
        }

        public Cyravex.Base.Ui.Controls.Chart CreateFirstTransmissionChart(MotionProfileCurveProperties curveProperties)
        {
            if (curveProperties == null)
            {
                return null;
            }

            // There is no "LocationCurve" here, so CreateSeries maps these keys through its
            // drive-train branch to the shared speed and torque Ids.
            string[] selector = ["External1TorqueCurve", "External1SpeedCurve", "Separator", "SegmentSeparator"];
            var curveDataCollection = curveProperties.MotionProfileCurves
                .Where(x => selector.Contains(x.Key))
                .ToDictionary(x => x.Key, x => x.Value);

            var chart = this.CreateChartForSpecificInputs(curveProperties.Width, curveProperties.Height, curveProperties.ModelType, curveDataCollection);
            return chart;
        }

        public Cyravex.Base.Ui.Controls.Chart CreateSecondTransmissionChart(MotionProfileCurveProperties curveProperties)
        {
            if (curveProperties == null)
            {
                return null;
            }

            // Same layout as the first transmission chart, using the second transmission's torque
            // and speed curves.
            string[] selector = ["External2TorqueCurve", "External2SpeedCurve", "Separator", "SegmentSeparator"];
            var curveDataCollection = curveProperties.MotionProfileCurves
                .Where(x => selector.Contains(x.Key))
                .ToDictionary(x => x.Key, x => x.Value);

            var chart = this.CreateChartForSpecificInputs(curveProperties.Width, curveProperties.Height, curveProperties.ModelType, curveDataCollection);
            return chart;
        }

        public Cyravex.Base.Ui.Controls.Chart CreateGearedMotorChart(MotionProfileCurveProperties curveProperties)
        {
            if (curveProperties == null)
            {
                return null;
            }

            // Uses the motor shaft torque and speed curves, but not electrical torque, as the
            // source for the geared motor view.
            string[] selector = ["MotorShaftTorqueCurve", "MotorShaftSpeedCurve", "Separator", "SegmentSeparator"];
            var curves = curveProperties.MotionProfileCurves
                .Where(x => selector.Contains(x.Key))
                .ToDictionary(x => x.Key, x => x.Value);

            // Renames the motor shaft curves to the motor gear keys, which CreateSeries maps to
            // the same speed and torque Ids and colors. Each indexer throws KeyNotFoundException
            // when its key is missing. All four curves, both separators included, must therefore
            // exist in MotionProfileCurves.
            Dictionary<string, ICollection<CurvePoint2D>> renamedMotionProfileCurves = new()
            {
                { "MotorGearSpeedCurve", curves["MotorShaftSpeedCurve"] },
                { "MotorGearTorqueCurve", curves["MotorShaftTorqueCurve"] },
                { "Separator", curves["Separator"] },
                { "SegmentSeparator", curves["SegmentSeparator"] }
            };

            var chart = this.CreateChartForSpecificInputs(curveProperties.Width, curveProperties.Height, curveProperties.ModelType, renamedMotionProfileCurves);
            return chart;
        }

        /// <summary>
        /// Builds the speed function of one segment. An acceleration function is formed from the
        /// start and end acceleration and the acceleration type over timeRange. It is integrated
        /// starting from StartMaximumSpeed and then passed through Scale(1, 60). Null acceleration
        /// and speed values count as their default value.
        /// </summary>
        private static SteadyFunction GetRotarySpeedFunction(SegmentLoadDataOnMotorOutput sectionData, ValueRange timeRange)
        {
            SteadyFunction linearSpeed = ContinuousFunctionsCalculator.CalculateAccelerationFunctionFromLoadSegment
                (sectionData.StartAcceleration.GetValueOrDefault(), sectionData.EndAcceleration.GetValueOrDefault(), sectionData.AccelerationType, timeRange);

            return ContinuousFunctionsCalculator.IntegrateAndTranslateFunction(sectionData.StartMaximumSpeed.GetValueOrDefault(), timeRange, linearSpeed)
                .Scale(1, 60);
        }

        /// <summary>
        /// Chains the segments of MotorLoadData one after another on a common time axis. It then
        /// samples the resulting piecewise speed, mechanical torque and electrical torque functions
        /// into curves.
        /// </summary>
        private Dictionary<string, ICollection<CurvePoint2D>> CreateMotorOutputSeries(List<SegmentLoadDataOnMotorOutput> motorLoadData, ICollection<CurvePoint2D> separator, ICollection<CurvePoint2D> segmentSeparator)
        {
            if (motorLoadData == null)
            {
                return new Dictionary<string, ICollection<CurvePoint2D>>();
            }

            // Holds the running start time of the current segment. After the loop it holds the
            // total duration, which bounds the sampling.
            double time = 0;
            var completeRotarySpeedFunction = new RangedFunction();
            var completeMechanicalTorqueFunction = new RangedFunction();
            var completeElectricalTorqueFunction = new RangedFunction();

            // Example: durations 0.5, 1.0 and 0.25 give segments starting at 0, 0.5 and 1.5, with
            // a final time of 1.75. A null duration counts as 0, so the next segment starts at the
            // same time.
            for (int i = 0; i < motorLoadData.Count; i++)
            {
                SegmentLoadDataOnMotorOutput sectionData = motorLoadData[i];
                DefineMotorOutputFunctions(time, sectionData, completeRotarySpeedFunction, completeMechanicalTorqueFunction, completeElectricalTorqueFunction);
                time += sectionData.Duration.GetValueOrDefault();
            }

            return GetRasterizedCurveValues(completeRotarySpeedFunction, completeMechanicalTorqueFunction, completeElectricalTorqueFunction, separator, segmentSeparator, time);
        }

        /// <summary>
        /// Builds one axis per series, in list order. Two series sharing an axis name, such as
        /// torque and electrical torque on "Y1", therefore give two axis objects with the same
        /// min/max data. Null series or null or empty min/max data give an empty list.
        /// </summary>
        protected override List<Cyravex.Base.Ui.Controls.Axis> CreateAxisY(IList<PointSeries> pointSeries, Dictionary<string, AxisMinMaxPoints> yMinMaxPoints)
        {
            var axisInformation = new List<Cyravex.Base.Ui.Controls.Axis>();

            if (yMinMaxPoints == null || yMinMaxPoints.Count == 0 || pointSeries == null)
            {
                return axisInformation;
            }

            for (var i = 0; i < pointSeries.Count; i++)
            {
                var pointOnSeriesItem = pointSeries[i];
                // Each series Id must be a key of AxisYLabels, and its axis name must be a key of
                // yMinMaxPoints; otherwise the indexers throw KeyNotFoundException. Alignment is
                // never set in AxisYLabels, so its default value is passed on.
                var chartAxisNameLabel = this.AxisYLabels[pointOnSeriesItem.Id];
                var yMinMaxPointsForAxis = yMinMaxPoints[chartAxisNameLabel.AssociatedAxis];
                var axis = this.CreateAxisYElement(pointOnSeriesItem, chartAxisNameLabel.AssociatedAxis, chartAxisNameLabel.LabelId, yMinMaxPointsForAxis, chartAxisNameLabel.Alignment);

                //Hide the axis which are related to separator lines, without generating image for UT.
                if (axis.Id == ("Dummy"))
                {
                    axis.IsVisible = false;
                }

                axisInformation.Add(axis);
            }

            return axisInformation;
        }

        /// <summary>
        /// Parses the four template strings anew on each call and appends three kinds to the base
        /// definitions. These are "PinkConnected2", used for jerk, and unconnected "Separator" and
        /// "SegmentSeparator" kinds drawn with the parsed symbol and legend templates. These kind
        /// names must match the Kind values set in CreateSeries. Each as-cast yields null if a
        /// parsed string is not of the expected template type.
        /// </summary>
        protected override List<Cyravex.Base.Ui.Controls.DisplayDefinition> CreateDisplayDefinitions()
        {
            var separatorSymbolTemplate = XamlReader.Parse(SeparatorSymbolTemplate) as ControlTemplate;
            var separatorLegendItemTemplate = XamlReader.Parse(SeparatorLegendItemTemplate) as DataTemplate;
            var segmentSymbolTemplate = XamlReader.Parse(SegmentSymbolTemplate) as ControlTemplate;
            var segmentLegendItemTemplate = XamlReader.Parse(SegmentLegendItemTemplate) as DataTemplate;
            var displayDefinition = base.CreateDisplayDefinitions();
            displayDefinition.Add(new Cyravex.Base.Ui.Controls.DisplayDefinition { Kind = "PinkConnected2", Connected = true, StrokeThickness = 2, Stroke = Brushes.HotPink });
            displayDefinition.Add(new Cyravex.Base.Ui.Controls.DisplayDefinition { Kind = "Separator", Connected = false, SymbolTemplate = separatorSymbolTemplate, LegendItemTemplate = separatorLegendItemTemplate });
            displayDefinition.Add(new Cyravex.Base.Ui.Controls.DisplayDefinition { Kind = "SegmentSeparator", Connected = false, SymbolTemplate = segmentSymbolTemplate, LegendItemTemplate = segmentLegendItemTemplate });
            return displayDefinition;
        }

        /// <summary>
        /// Defines one segment in all three piecewise functions, with each piece starting at the
        /// segment's start time. Both torques run from their start to end values over the segment,
        /// shaped by the acceleration type (cast to AccelerateProgressType) and by the pause type.
        /// The electrical torque uses the values that include motor inertia.
        /// </summary>
        private static void DefineMotorOutputFunctions(double time, SegmentLoadDataOnMotorOutput sectionData, RangedFunction completeRotarySpeedFunction, RangedFunction completeMechanicalTorqueFunction, RangedFunction completeElectricalTorqueFunction)
        {
            // The segment spans from time to time plus its duration; a null duration makes it zero
            // length.
            var segmentTimeRange = new ValueRange(time, time + sectionData.Duration.GetValueOrDefault());
            SteadyFunction rotarySpeedFunction = GetRotarySpeedFunction(sectionData, segmentTimeRange);
            SteadyFunction mechanicalTorqueFunction = ContinuousFunctionsCalculator.GetEffectFunction
            (sectionData.StartMechanicalTorque.GetValueOrDefault().Value, sectionData.EndMechanicalTorque.GetValueOrDefault().Value, segmentTimeRange, (AccelerateProgressType)sectionData.AccelerationType, sectionData.PauseType);
            SteadyFunction electricalTorqueFunction = ContinuousFunctionsCalculator.GetEffectFunction
            (sectionData.StartElectricalTorqueWithMotorInertia.GetValueOrDefault().Value, sectionData.EndElectricalTorqueWithMotorInertia.GetValueOrDefault().Value, segmentTimeRange, (AccelerateProgressType)sectionData.AccelerationType, sectionData.PauseType);
            completeRotarySpeedFunction.Define(segmentTimeRange.Minimum, rotarySpeedFunction);
            completeMechanicalTorqueFunction.Define(segmentTimeRange.Minimum, mechanicalTorqueFunction);
            completeElectricalTorqueFunction.Define(segmentTimeRange.Minimum, electricalTorqueFunction);
        }

        /// <summary>
        /// Samples each piecewise function up to time through CurveCalculator.GetCurve, using the
        /// Physical kind of each quantity. A null separator is replaced by an empty collection so
        /// that no dictionary value is null. This matters because CreateSeries enumerates every
        /// value with foreach.
        /// </summary>
        private static Dictionary<string, ICollection<CurvePoint2D>> GetRasterizedCurveValues(RangedFunction completeRotarySpeedFunction, RangedFunction completeMechanicalTorqueFunction, RangedFunction completeElectricalTorqueFunction, ICollection<CurvePoint2D> separator, ICollection<CurvePoint2D> segmentSeparator, double time)
        {
            Collection<CurvePoint2D> torqueCurve = CurveCalculator.GetCurve(completeMechanicalTorqueFunction, Physical.Torque, time);
            Collection<CurvePoint2D> electricalTorqueCurve = CurveCalculator.GetCurve(completeElectricalTorqueFunction, Physical.ElectricalTorque, time);
            Collection<CurvePoint2D> rotarySpeedCurve = CurveCalculator.GetCurve(completeRotarySpeedFunction, Physical.SpeedRotative, time);

            return new Dictionary<string, ICollection<CurvePoint2D>>
            {
                { "MotorShaftSpeedCurve", rotarySpeedCurve },
                { "MotorShaftTorqueCurve", torqueCurve },
                { "MotorShaftElectricalTorqueCurve", electricalTorqueCurve },
                { "Separator", separator ?? [] },
                { "SegmentSeparator", segmentSeparator ?? [] }
            };
        }

        /// <summary>
        /// Creates the series and the chart, then styles the legend as a horizontal row at the top
        /// center with a one-pixel black border.
        /// </summary>
        private Cyravex.Base.Ui.Controls.Chart CreateChartForSpecificInputs(double width, double height, ModelType modelType, Dictionary<string, ICollection<CurvePoint2D>> curveDataCollection)
        {
            var series = new List<PointSeries>();
            series.AddRange(CreateSeries(curveDataCollection, modelType));

            var chart = this.CreateChartControl(series, width, height);
            // The null check skips the styling when CreateChartControl returns null, and that null
            // is passed on to the caller.
            if (chart != null)
            {
                chart.LegendOrientation = Orientation.Horizontal;
                chart.LegendPlacement = LegendPlacement.TopCenter;
                chart.LegendBorderBrush = Brushes.Black;
                chart.LegendBorderThickness = new Thickness(1);
            }

            return chart;
        }

        /// <summary>
        /// Creates a series of points for a given time range to plot them into a chart.
        /// </summary>
        /// <param name="curveDataSeriesCollection">The curve data series collection.</param>
        /// <param name="modelType">The model type.</param>
        /// <returns>
        /// Returns a list with one or more point series.
        /// </returns>
        public static IList<PointSeries> CreateSeries(IDictionary<string, ICollection<CurvePoint2D>> curveDataSeriesCollection, Shared.Common.DomainModel.Commons.ModelType modelType)
        {
            var pointSeriesCollection = new List<PointSeries>();

            // A null or empty dictionary gives an empty list, so no chart series exist.
            if (curveDataSeriesCollection == null || !curveDataSeriesCollection.Any())
            {
                return pointSeriesCollection;
            }

            // i is the entry's position in the dictionary's enumeration and sets the default axis
            // name; for example, the third entry gets "Y2". The branches below override this only
            // for motor shaft, electrical torque and separator series.
            for (var i = 0; i < curveDataSeriesCollection.Count; i++)
            {
                var plottedCurve = true;
                var curveItem = curveDataSeriesCollection.ElementAt(i);
                var pointsForChart = new List<DataPoint>();
                foreach (var point in curveItem.Value)
                {
                    pointsForChart.Add(new DataPoint(point.X, point.Y));
                }

                // Every series starts visible and flagged IsLargeData, with its points copied one
                // to one from the CurvePoint2D values.
                var curveDataSeries = new PointSeries
                {
                    IsVisible = true,
                    AssociatedAxis = $"Y{i}",
                    Points = pointsForChart,
                    IsLargeData = true
                };

                // The branch depends on the whole dictionary. More than six entries selects the
                // combined mapping, where motor shaft speed and torque go to fixed axes "Y4" and
                // "Y5" and unknown keys are skipped by continue. Otherwise, a dictionary
                // containing "LocationCurve" is handled as a motion profile and any other as a
                // drive-train chart.
                if (curveDataSeriesCollection.Count > 6)
                {
                    switch (curveItem.Key)
                    {
                        case "LocationCurve":
                            curveDataSeries.Id = GetDistanceLabelId(modelType);
                            curveDataSeries.Kind = "BrownConnected2";
                            break;
                        case "SpeedCurve":
                            curveDataSeries.Id = GetVelocityLabelId(modelType);
                            curveDataSeries.Kind = "PurpleConnected2";
                            break;
                        case "AccelerationCurve":
                            curveDataSeries.Id = GetAccelerationLabelId(modelType);
                            curveDataSeries.Kind = "RedConnected2";
                            break;
                        case "MotorShaftSpeedCurve":
                            curveDataSeries.Id = "ID_Chart_Speed";
                            curveDataSeries.Kind = "GreenConnected2";
                            curveDataSeries.AssociatedAxis = "Y4";
                            break;
                        case "MotorShaftTorqueCurve":
                            curveDataSeries.Id = "ID_Chart_Torque";
                            curveDataSeries.Kind = "BlueConnected2";
                            curveDataSeries.AssociatedAxis = "Y5";
                            break;
                        case "JerkCurve":
                            curveDataSeries.Id = GetJerkLabelId(modelType);
                            curveDataSeries.Kind = "PinkConnected2";
                            break;
                        case "Separator":
                            curveDataSeries.Id = "ID_Chart_Separator";
                            curveDataSeries.Kind = "Separator";
                            curveDataSeries.AssociatedAxis = "Dummy";
                            plottedCurve = false;
                            break;
                        case "SegmentSeparator":
                            curveDataSeries.Id = "ID_Chart_SegmentSeparator";
                            curveDataSeries.Kind = "SegmentSeparator";
                            curveDataSeries.AssociatedAxis = "Dummy";
                            plottedCurve = false;
                            break;
                        // Only in this branch are unmatched keys left out of the result entirely.
                        default:
                            continue;
                    }
                }
                else if (curveDataSeriesCollection.ContainsKey("LocationCurve"))
                {
                    // Here and in the drive-train branch, unmatched keys leave Id and Kind unset,
                    // and the series is still added.
                    switch (curveItem.Key)
                    {
                        case "LocationCurve":
                            curveDataSeries.Id = GetDistanceLabelId(modelType);
                            curveDataSeries.Kind = "BrownConnected2";
                            break;
                        case "SpeedCurve":
                            curveDataSeries.Id = GetVelocityLabelId(modelType);
                            curveDataSeries.Kind = "PurpleConnected2";
                            break;
                        case "AccelerationCurve":
                            curveDataSeries.Id = GetAccelerationLabelId(modelType);
                            curveDataSeries.Kind = "RedConnected2";
                            break;
                        case "JerkCurve":
                            curveDataSeries.Id = GetJerkLabelId(modelType);
                            curveDataSeries.Kind = "PinkConnected2";
                            break;
                        case "Separator":
                            curveDataSeries.Id = "ID_Chart_Separator";
                            curveDataSeries.Kind = "Separator";
                            curveDataSeries.AssociatedAxis = "Dummy";
                            plottedCurve = false;
                            break;
                        case "SegmentSeparator":
                            curveDataSeries.Id = "ID_Chart_SegmentSeparator";
                            curveDataSeries.Kind = "SegmentSeparator";
                            curveDataSeries.AssociatedAxis = "Dummy";
                            plottedCurve = false;
                            break;
                    }
                }
                else
                {
                    switch (curveItem.Key)
                    {
                        // The speed keys of both transmissions, the motor gear and the motor shaft
                        // all share one Id and one color and keep their "Y{i}" axis name.
                        case "External1SpeedCurve":
                        case "External2SpeedCurve":
                        case "MotorGearSpeedCurve":
                        case "MotorShaftSpeedCurve":
                            curveDataSeries.Id = "ID_Chart_Speed";
                            curveDataSeries.Kind = "GreenConnected2";
                            break;
                        case "External1TorqueCurve":
                        case "External2TorqueCurve":
                        case "MotorGearTorqueCurve":
                        case "MotorShaftTorqueCurve":
                            curveDataSeries.Id = "ID_Chart_Torque";
                            curveDataSeries.Kind = "BlueConnected2";
                            break;
                        // Electrical torque is forced onto "Y1", the same axis AxisYLabels assigns
                        // to torque, and is drawn dotted red.
                        case "MotorShaftElectricalTorqueCurve":
                            curveDataSeries.Id = "ID_Chart_ElectricalTorque";
                            curveDataSeries.Kind = "RedDotted";
                            curveDataSeries.AssociatedAxis = "Y1";
                            break;
                        // Separators get plottedCurve false, so all their points survive. They go
                        // on "Dummy", which CreateAxisY hides.
                        case "Separator":
                            curveDataSeries.Id = "ID_Chart_Separator";
                            curveDataSeries.Kind = "Separator";
                            curveDataSeries.AssociatedAxis = "Dummy";
                            plottedCurve = false;
                            break;
                        case "SegmentSeparator":
                            curveDataSeries.Id = "ID_Chart_SegmentSeparator";
                            curveDataSeries.Kind = "SegmentSeparator";
                            curveDataSeries.AssociatedAxis = "Dummy";
                            plottedCurve = false;
                            break;
                    }
                }

                // Separator lines keep all their points, only plotted curves are optimized.
                if (plottedCurve)
                {
                    // Thins the point list built above. The series keeps its Id, Kind and axis
                    // name.
                    curveDataSeries.Points = OptimizeCurve(curveDataSeries.Points);
                }

                // Add the current curve to the collection of all axis that should be plotted
                pointSeriesCollection.Add(curveDataSeries);
            }

            return pointSeriesCollection;
        }

        /// <summary>
        /// Eliminates redundant middle points in horizontal (constant Y) point sequences to simplify the curve.
        ///   For each curve point (except the first and last), this method checks if it's surrounded by points with
        ///   the same y-value. If so, it discards the middle point - because a straight horizontal line could be
        ///   represented with just two points. The method reconstructs the filtered point sequence and returns the optimized collection.
        /// </summary>
        /// <example>
        /// Example:
        /// Input points = [(0,5),(1,5),(2,5),(3,6)]
        /// Output points = [(0,5),(2,5),(3,6)]
        /// </example>
        /// <param name="currentCurve">The original curve of the points to be optimized</param>
        /// <returns>
        /// A list of optimized points
        /// </returns>
        private static List<DataPoint> OptimizeCurve(IEnumerable<DataPoint> currentCurve)
        {
            // Each point is compared with its original neighbors, not with the last kept point. In
            // a run of equal Y values only the two ends survive; for example,
            // [(0,2),(1,2),(2,2),(3,2),(4,7)] becomes [(0,2),(3,2),(4,7)]. The first and last
            // points are always kept, so curves of up to two points come back unchanged.
            List<DataPoint> optimizedCurve = [];

            for (int i = 0; i < currentCurve.Count(); i++)
            {
                DataPoint point = currentCurve.ElementAt(i);
                DataPoint previousPoint = null;
                DataPoint nextPoint = null;
                if (i > 0)
                {
                    previousPoint = currentCurve.ElementAt(i - 1);
                }

                if (i < (currentCurve.Count() - 1))
                {
                    nextPoint = currentCurve.ElementAt(i + 1);
                }

                // points order are valid for both ascending and descending chart series.
                if (previousPoint != null && nextPoint != null && Siemens.Sizer.Significance.Compare.Double.IsEqual(point.Y, previousPoint.Y) && Siemens.Sizer.Significance.Compare.Double.IsEqual(point.Y, nextPoint.Y))
                {
                    continue;
                }

                optimizedCurve.Add(point);
            }

            return optimizedCurve;
        }

        /// <summary>
        /// RotaryModel selects the angular label id and every other model type the linear one. Both
        /// ids must be keys of AxisYLabels, or CreateAxisY throws.
        /// </summary>
        private static string GetAccelerationLabelId(ModelType modelType) =>
            modelType switch
            {
                ModelType.RotaryModel => "ID_Chart_Angular_Acceleration",
                _ => "ID_Chart_Acceleration"
            };

        /// <summary>
        /// Same rule for velocity: angular for RotaryModel, linear otherwise.
        /// </summary>
        private static string GetVelocityLabelId(ModelType modelType) =>
            modelType switch
            {
                ModelType.RotaryModel => "ID_Chart_Angular_Velocity",
                _ => "ID_Chart_Velocity"
            };

        /// <summary>
        /// Distance becomes an angle for RotaryModel; both ids are on axis "Y0".
        /// </summary>
        private static string GetDistanceLabelId(ModelType modelType) =>
            modelType switch
            {
                ModelType.RotaryModel => "ID_Chart_Angle",
                _ => "ID_Chart_Distance",
            };

        /// <summary>
        /// Jerk ids for both model types are on axis "Y3".
        /// </summary>
        private static string GetJerkLabelId(ModelType modelType) =>
            modelType switch
            {
                ModelType.RotaryModel => "ID_Chart_Angular_Jerk",
                _ => "ID_Chart_Jerk"
            };
    }
}
