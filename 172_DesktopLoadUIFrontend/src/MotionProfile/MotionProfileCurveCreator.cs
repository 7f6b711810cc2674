/*
 * Builds chart controls for one axis's motion profile and drive train from curve data computed
 * once in the constructor. The constructor gathers calculators and a mechanical system definition
 * for the axis, runs the curve service synchronously and keeps its keyed curve collection. Most
 * Create...Chart methods then select the keys they need, pass them through CreateSeries to get
 * label ids, colour kinds and axis names, and style the legend of the resulting chart. For a
 * selected geared motor, motor shaft curves are instead rebuilt by chaining per-segment motor load
 * functions over time and rasterizing them. The Is...Visible methods read the same stored results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Frontend.ChartControl;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Cyravex.Base.Ui.Controls;
using DataPoint = Cyravex.Base.Ui.Controls.DataPoint;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Data;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Math.Functions.Base;
using Shared.Load.ApplicationServices.MotionProfile.SS_CreateMotionProfileCurves;
using Shared.Load.DomainModel.LoadCycle.Constants;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.LoadCycle;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using System.Windows;
using Siemens.Sizer.Logging.Interfaces;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;

namespace Desktop.Load.UI.Frontend.MotionProfile
{

    /// <summary>
    /// Class to create the charts for the curves
    /// </summary>
    public class MotionProfileCurveCreator : CurveCreatorBase
    {
        /// <summary>
        /// Read only for the assigned model type, which picks the linear or angular label ids in
        /// CreateSeries.
        /// </summary>
        private readonly IReadOnlyMotionProfile _motionProfileAdapter;
        /// <summary>
        /// May be null; GetInputData then sends a null mechanical system definition to the curve
        /// service.
        /// </summary>
        private readonly IReadOnlyMechanicalSystem _mechanicalSystemAdapter;
        /// <summary>
        /// Both factories are asked once, during construction, for a calculator keyed by _axisId.
        /// </summary>
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly IMotionProfileCalculatorFactory _motionProfileCalculatorFactory;
        private readonly string _axisId;
        /// <summary>
        /// Filled once by the constructor. Every chart method and visibility check reads its
        /// CurveDataSeriesCollection, so later changes to the adapters appear only in a newly built
        /// creator.
        /// </summary>
        private readonly CreateMotionProfileCurvesResult _curveResults;
        /// <summary>
        /// Together with _isGearedMotor, this decides whether motor shaft curves come from
        /// _motorLoadData or from _curveResults.
        /// </summary>
        private readonly bool _isMotorSelected;
        private readonly bool _isGearedMotor;
        /// <summary>
        /// Ordered load segments placed end to end in time by CreateMotorOutputSeries. With null,
        /// that method returns no curves; with an empty list, IsMotorOutputVisible reports false
        /// for a selected geared motor.
        /// </summary>
        private readonly List<MotorLoadData> _motorLoadData;
        /// <summary>
        /// Sent as 0 when null in GetInputData. In CreateChartForSpecificInputs, however, a null
        /// inertia compares unequal to 0 and so counts as having a motor.
        /// </summary>
        private readonly SZDouble? _motorInertia;
        private readonly ISizerLogging _sizerLogging;

        /// <summary>
        /// The four template texts are built once per type and parsed into new template objects on
        /// every CreateDisplayDefinitions call. The separator look is a dashed line of thickness 2;
        /// the segment separator look is a gray stroke.
        /// </summary>
        private static readonly string SeparatorSymbolTemplate = ChartHelper.GetTemplateText(
            "ControlTemplate",
            "SeparatorStatic",
            "StrokeThickness=\"2\" StrokeDashArray=\"3\"");

        private static readonly string SegmentSymbolTemplate = ChartHelper.GetTemplateText(
            "ControlTemplate",
            "SeparatorStatic",
            "Stroke=\"Gray\"");

        /// <summary>
        /// These are the legend counterparts, as DataTemplates, of the two symbol ControlTemplates
        /// above, with the same stroke settings.
        /// </summary>
        private static readonly string SeparatorLegendItemTemplate = ChartHelper.GetTemplateText(
            "DataTemplate",
            "Separator",
            "StrokeThickness=\"2\" StrokeDashArray=\"3\"");

        private static readonly string SegmentLegendItemTemplate = ChartHelper.GetTemplateText(
            "DataTemplate",
            "Separator",
            "Stroke=\"Gray\"");

        /// <summary>
        /// Maps a series Id to the Y axis it is scaled against and to the label text id. Separator
        /// Ids share the hidden "Dummy" axis. The getter builds a new dictionary on every access,
        /// including each loop pass in CreateAxisY. Lookups there index it directly, so a series Id
        /// that is not a key raises KeyNotFoundException.
        /// </summary>
        protected override Dictionary<string, AxisLabel> AxisYLabels =>
            new Dictionary<string, AxisLabel>
            {
                {
                    "ID_Chart_Distance", new AxisLabel
                    {
                        AssociatedAxis = "Y0", LabelId = "ID_Chart_Distance"
                    }
                },
                {
                    "ID_Chart_Angle", new AxisLabel
                    {
                        AssociatedAxis = "Y0", LabelId = "ID_Chart_Angle"
                    }
                },
                {
                    "ID_Chart_Velocity", new AxisLabel
                    {
                        AssociatedAxis = "Y1", LabelId = "ID_Chart_Velocity"
                    }
                },
                {
                    "ID_Chart_Acceleration", new AxisLabel
                    {
                        AssociatedAxis = "Y2", LabelId = "ID_Chart_Acceleration"
                    }
                },
                {
                    "ID_Chart_Angular_Velocity", new AxisLabel
                    {
                        AssociatedAxis = "Y1", LabelId = "ID_Chart_Angular_Velocity"
                    }
                },
                {
                    "ID_Chart_Angular_Acceleration", new AxisLabel
                    {
                        AssociatedAxis = "Y2", LabelId = "ID_Chart_Angular_Acceleration"
                    }
                },
                {
                    "ID_Chart_Speed", new AxisLabel
                    {
                        AssociatedAxis = "Y0", LabelId = "Sizer_ID_Chart_Speed_At_Load"
                    }
                },
                {
                    "ID_Chart_Torque", new AxisLabel
                    {
                        AssociatedAxis = "Y1", LabelId = "Sizer_ID_Chart_Torque_At_Load"
                    }
                },
                {
                    "ID_Chart_ElectricalTorque" , new AxisLabel()
                    {
                        AssociatedAxis = "Y1", LabelId = "ID_Chart_ElectricalTorque"
                    }
                },
                {
                    "ID_Chart_Jerk", new AxisLabel
                    {
                        AssociatedAxis = "Y3", LabelId = "ID_Chart_Jerk"
                    }
                },
                {
                    "ID_Chart_Angular_Jerk", new AxisLabel
                    {
                        AssociatedAxis = "Y3", LabelId = "ID_Chart_Angular_Jerk"
                    }
                },
                {
                    "ID_Chart_Separator", new AxisLabel
                    {
                        AssociatedAxis = "Dummy", LabelId = "ID_Chart_Separator"
                    }
                },
                {
                    "ID_Chart_SegmentSeparator", new AxisLabel
                    {
                        AssociatedAxis = "Dummy", LabelId = "ID_Chart_SegmentSeparator"
                    }
                },
            };

        /// <summary>
        /// Construction runs the whole curve calculation synchronously. The optional arguments
        /// default to a non-geared motor, no load data and no inertia.
        /// </summary>
        public MotionProfileCurveCreator(
            IServiceBase<CreateMotionProfileCurvesInput, CreateMotionProfileCurvesResult> createMotionProfileCurves,
            IReadOnlyMotionProfile motionProfileAdapter,
            IReadOnlyMechanicalSystem mechanicalSystemAdapter,
            IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
            IMotionProfileCalculatorFactory motionProfileCalculatorFactory, string axisId,
            bool isMotorSelected,
            ISizerLogging sizerLogging,
            bool isGearedMotor = false,
            List<MotorLoadData> motorLoadData = null,
            SZDouble? motorInertia = null)
            : base()
        {
            _motionProfileAdapter = motionProfileAdapter;
            _mechanicalSystemAdapter = mechanicalSystemAdapter;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _motionProfileCalculatorFactory = motionProfileCalculatorFactory;
            _axisId = axisId;
            _motorLoadData = motorLoadData;
            _motorInertia = motorInertia;
            // GetInputData reads the mechanical system adapter, both factories, _axisId and
            // _motorInertia, so those assignments must stay above this call. The three fields set
            // afterwards are not used by it.
            var input = GetInputData();
            // Blocks until the service returns. The result is the only source of curve data for
            // everything except the geared-motor rebuild.
            _curveResults = createMotionProfileCurves.RequestSync(input);
            _isGearedMotor = isGearedMotor;
            _isMotorSelected = isMotorSelected;
            _sizerLogging = sizerLogging;
        }

        /// <summary>
        /// Method to create the chart for motion profile curves
        /// </summary>
        /// <param name="width">The width of the chart</param>
        /// <param name="height">The height of the chart</param>
        /// <returns>The completed chart</returns>
        public Chart CreateMotionProfileChart(double width, double height)
        {
            // Keys missing from the results are dropped by the filter. Six keys at most reach
            // CreateSeries, and 6 is not above its "> 6" threshold, so with LocationCurve present
            // its LocationCurve branch applies.
            string[] validCurves =
            {
                "LocationCurve",
                "SpeedCurve",
                "AccelerationCurve",
                "JerkCurve",
                "Separator",
                "SegmentSeparator"
            };
            // The source keys are already unique, so ToDictionary cannot hit a duplicate key here.
            var curveDataCollection =
                _curveResults.CurveDataSeriesCollection
                    .Where(x => validCurves.Contains(x.Key))
                    .ToDictionary(x => x.Key, x => x.Value);

            return CreateChartForSpecificInputs(width, height, curveDataCollection);
        }

        public Chart CreateMotorShaftChart(double width, double height)
        {
            // Callers get null rather than an empty chart when there is nothing to show, so they
            // must check the return value.
            if (!IsMotorOutputVisible())
            {
                return null;
            }

            string[] validCurves =
            {
                "MotorShaftSpeedCurve",
                "MotorShaftTorqueCurve",
                "MotorShaftElectricalTorqueCurve",
                "Separator",
                "SegmentSeparator"
            };
            
            // The selected geared motor path keeps only the two timing-line series from the
            // results and rebuilds speed, torque and electrical torque from _motorLoadData. The
            // indexers throw KeyNotFoundException if the results lack either separator key.
            var curveDataCollection = _isGearedMotor && _isMotorSelected ?    
                //Give curved from separators provided by the results. Because results contains curve for geared load
                CreateMotorOutputSeries(_curveResults.CurveDataSeriesCollection["Separator"], _curveResults.CurveDataSeriesCollection["SegmentSeparator"]) :
                _curveResults.CurveDataSeriesCollection.Where(x => validCurves.Contains(x.Key)).ToDictionary(x => x.Key, x => x.Value);

            // Remove returns false without effect when the key is absent, for example when the
            // filter never added it.
            if (!_isMotorSelected)
            {
                //remove the element but not referenced axis. In letters removeing doesn't matter because at CreateAxisY we're only checking for id's of axises.
                //so if there is no data series for given axis drop it.
                curveDataCollection.Remove("MotorShaftElectricalTorqueCurve");
            }

            return CreateChartForSpecificInputs(width, height, curveDataCollection);
        }

        public Chart CreateFirstTransmissionChart(double width, double height)
        {
            // With four keys and no LocationCurve, CreateSeries uses its last branch, so speed and
            // torque keep their positional Y axes.
            string[] validCurves =
            {
                "External1TorqueCurve",
                "External1SpeedCurve",
                "Separator",
                "SegmentSeparator"
            };
            var curveDataCollection =
                _curveResults.CurveDataSeriesCollection
                    .Where(x => validCurves.Contains(x.Key))
                    .ToDictionary(x => x.Key, x => x.Value);

            return CreateChartForSpecificInputs(width, height, curveDataCollection);
        }

        public Chart CreateSecondTransmissionChart(double width, double height)
        {
            // This mirrors CreateFirstTransmissionChart with the External2 keys and takes the same
            // CreateSeries branch.
            string[] validCurves =
            {
                "External2TorqueCurve",
                "External2SpeedCurve",
                "Separator",
                "SegmentSeparator"
            };
            var curveDataCollection =
                _curveResults.CurveDataSeriesCollection
                    .Where(x => validCurves.Contains(x.Key))
                    .ToDictionary(x => x.Key, x => x.Value);

            return CreateChartForSpecificInputs(width, height, curveDataCollection);
        }

        public Chart CreateGearedMotorChart(double width, double height)
        {
            string[] validCurves =
            {
                "MotorShaftTorqueCurve",
                "MotorShaftSpeedCurve",
                "Separator",
                "SegmentSeparator"
            };

            // All four keys are then read with the indexer, so results without any one of them
            // make this method throw KeyNotFoundException.
            var curveDataCollectionTemp =
                _curveResults.CurveDataSeriesCollection
                    .Where(x => validCurves.Contains(x.Key))
                    .ToDictionary(x => x.Key, x => x.Value);

            // Names are swapped to match shaft data with old curves
            Dictionary<string, ICollection<CurvePoint2D>> curveDataCollection =
                new Dictionary<string, ICollection<CurvePoint2D>>
                {
                    { "MotorGearSpeedCurve", curveDataCollectionTemp["MotorShaftSpeedCurve"] },
                    { "MotorGearTorqueCurve", curveDataCollectionTemp["MotorShaftTorqueCurve"] },
                    { "Separator", curveDataCollectionTemp["Separator"] },
                    { "SegmentSeparator", curveDataCollectionTemp["SegmentSeparator"] }
                };

            return CreateChartForSpecificInputs(width, height, curveDataCollection);
        }

        /// <summary>
        /// Calculate the speed as rotary speed as a function of time
        /// </summary>
        /// <param name="sectionData">The data of this load cycle section</param>
        /// <param name="timeRange">The time range of the section</param>
        /// <returns></returns>
        private static SteadyFunction GetRotarySpeedFunction(MotorLoadData sectionData, ValueRange timeRange)
        {
            // Builds the acceleration over the segment from its start value, end value and
            // progression type, limited to the segment's time range.
            var accelerationFunction =
                ContinuousFunctionsCalculator.CalculateAccelerationFunctionFromLoadSegment(
                    sectionData.StartAcceleration,
                    sectionData.EndAcceleration,
                    sectionData.AccelerationType,
                    timeRange);

            // Integrates the acceleration with StartSpeed as the initial value over the same
            // range. Scale(1, 60) is then applied to the integrated function before it is
            // returned.
            var angularVelocityFunction =
                ContinuousFunctionsCalculator.IntegrateAndTranslateFunction(
                        sectionData.StartSpeed,
                        timeRange,
                        accelerationFunction)
                    .Scale(1, 60);

            return angularVelocityFunction;
        }

        private Dictionary<string, ICollection<CurvePoint2D>> CreateMotorOutputSeries(
            ICollection<CurvePoint2D> separator,
            ICollection<CurvePoint2D> segmentSeparator)
        {

            // Without load data the result is an empty dictionary, which gives a chart with no
            // series.
            if (_motorLoadData != null)
            {
                // Running start time of the current segment. For durations 2, 3 and 1, the
                // segments start at 0, 2 and 5, and time ends at 6.
                double time = 0;
                var completeRotarySpeedFunction = new RangedFunction();
                var completeMechanicalTorqueFunction = new RangedFunction();
                var completeElectricalTorqueFunction = new RangedFunction();

                // List order is time order, since each segment starts where the previous one
                // ended.
                for (int i = 0; i < _motorLoadData.Count; i++)
                {
                    MotorLoadData data = _motorLoadData[i];
                    DefineMotorOutputFunctions(time, data, completeRotarySpeedFunction, completeMechanicalTorqueFunction, completeElectricalTorqueFunction);
                    time += data.Duration;
                }

                // The final time, the sum of all durations, is the end of the rasterized range.
                // For an empty list it stays 0.
                var completeCurveValues =
                    GetRasterizedCurveValues(completeRotarySpeedFunction, completeMechanicalTorqueFunction, completeElectricalTorqueFunction, separator, segmentSeparator, time);

                return completeCurveValues;
            }

            return new Dictionary<string, ICollection<CurvePoint2D>>();
        }

        protected override List<Cyravex.Base.Ui.Controls.Axis> CreateAxisY(IList<PointSeries> pointSeries,
            Dictionary<string, AxisMinMaxPoints> yMinMaxPoints)
        {
            var axisList = new List<Cyravex.Base.Ui.Controls.Axis>();
            // Without min/max data no axis can be scaled, so no Y axes are returned.
            if (yMinMaxPoints == null || yMinMaxPoints.Count == 0)
            {
                return axisList;
            }

            // One axis element is created per series, not per distinct axis name.
            for (int i = 0; i < pointSeries.Count; i++)
            {
                PointSeries currentSeries = pointSeries[i];
                // The axis name comes from AxisYLabels for the series Id, not from the series' own
                // AssociatedAxis set in CreateSeries.
                AxisLabel labelData = AxisYLabels[currentSeries.Id];
                // Throws KeyNotFoundException if the base supplies no min/max entry for that axis
                // name.
                AxisMinMaxPoints minMaxPoints = yMinMaxPoints[labelData.AssociatedAxis];

                Cyravex.Base.Ui.Controls.Axis currentAxis = CreateAxisYElement(
                    currentSeries,
                    labelData.AssociatedAxis,
                    labelData.LabelId,
                    minMaxPoints,
                    labelData.Alignment);
                
               // Hiding the "Dummy" axis lets separator series draw without showing a scale of
               // their own.
               if (currentAxis.Id == "Dummy")
                {
                    currentAxis.IsVisible = false;
                }

                axisList.Add(currentAxis);
            }

            return axisList;
        }

        protected override List<DisplayDefinition> CreateDisplayDefinitions()
        {
            // Each call parses new template objects. A parse result of another type becomes null
            // through the "as" cast.
            var separatorSymbolTemplate = XamlReader.Parse(SeparatorSymbolTemplate) as ControlTemplate;
            var separatorLegendItemTemplate = XamlReader.Parse(SeparatorLegendItemTemplate) as DataTemplate;

            var segmentSymbolTemplate = XamlReader.Parse(SegmentSymbolTemplate) as ControlTemplate;
            var segmentLegendItemTemplate = XamlReader.Parse(SegmentLegendItemTemplate) as DataTemplate;

            // The base list is extended with the kinds that CreateSeries assigns but that are
            // defined here: PinkConnected2 for jerk and the two separator kinds.
            var displayDefinitions = base.CreateDisplayDefinitions();
            displayDefinitions.Add(new DisplayDefinition
            {
                Kind = "PinkConnected2",
                Connected = true,
                StrokeThickness = 2,
                Stroke = Brushes.HotPink
            });
            // Separator points are not joined into a line. They are drawn with the dashed symbol
            // and legend templates.
            displayDefinitions.Add(new DisplayDefinition
            {
                Kind = "Separator",
                Connected = false,
                SymbolTemplate = separatorSymbolTemplate,
                LegendItemTemplate = separatorLegendItemTemplate
            });
            // Segment separators also stay unjoined and use the gray templates, which tells them
            // apart from the dashed separators.
            displayDefinitions.Add(new DisplayDefinition
            {
                Kind = "SegmentSeparator",
                Connected = false,
                SymbolTemplate = segmentSymbolTemplate,
                LegendItemTemplate = segmentLegendItemTemplate
            });
            return displayDefinitions;
        }
        /// <summary>
        /// Calculate the functions for the motor rotary speed, torque and electrical torque of a single load segment
        /// </summary>
        /// <param name="time">The beginning time of the load segment</param>
        /// <param name="sectionData">The data of the load segment</param>
        /// <param name="completeRotarySpeedFunction">The speed function that collects all motor functions</param>
        /// <param name="completeMechanicalTorqueFunction">The torque function that collects all motor functions</param>
        /// <param name="completeElectricalTorqueFunction">The electrical torque function that collects all motor functions</param>
        private static void DefineMotorOutputFunctions(double time, MotorLoadData sectionData, RangedFunction completeRotarySpeedFunction, RangedFunction completeMechanicalTorqueFunction, RangedFunction completeElectricalTorqueFunction)
        {
            // Covers the segment from its start time to its start time plus its duration. The end
            // is used by the function builders below.
            var timeRange = new ValueRange(time, time + sectionData.Duration);

            var rotarySpeedFunction = GetRotarySpeedFunction(sectionData, timeRange);

            // The acceleration type is cast to AccelerateProgressType, so the torque follows the
            // same progression as the speed within the segment. The cast relies on the two enums
            // sharing numeric values.
            var mechanicalTorqueFunction =
                ContinuousFunctionsCalculator.GetEffectFunction(
                    sectionData.StartMechanicalTorque,
                    sectionData.EndMechanicalTorque,
                    timeRange,
                    (AccelerateProgressType)sectionData.AccelerationType,
                    sectionData.PauseType);

            var electricalTorqueFunction =
                ContinuousFunctionsCalculator.GetEffectFunction(
                    sectionData.StartElectricalTorque,
                    sectionData.EndElectricalTorque,
                    timeRange,
                    (AccelerateProgressType)sectionData.AccelerationType,
                    sectionData.PauseType);

            // All three functions are defined at the same segment start, which keeps speed, torque
            // and electrical torque aligned in time across segments.
            completeRotarySpeedFunction.Define(timeRange.Minimum, rotarySpeedFunction);
            completeMechanicalTorqueFunction.Define(timeRange.Minimum, mechanicalTorqueFunction);
            completeElectricalTorqueFunction.Define(timeRange.Minimum, electricalTorqueFunction);
        }

        /// <summary>
        /// Rasterize the motor output curves and fill the dictionary with points
        /// </summary>
        /// <param name="completeRotarySpeedFunction">The speed function</param>
        /// <param name="completeMechanicalTorqueFunction">The torque function</param>
        /// <param name="completeElectricalTorqueFunction">The electrical torque function</param>
        /// <param name="separator">The separator function</param>
        /// <param name="segmentSeparator">The segment separator function</param>
        /// <param name="time">The end time of the last segment</param>
        /// <returns></returns>
        private static Dictionary<string, ICollection<CurvePoint2D>> GetRasterizedCurveValues(
            RangedFunction completeRotarySpeedFunction, RangedFunction completeMechanicalTorqueFunction, RangedFunction completeElectricalTorqueFunction, 
            ICollection<CurvePoint2D> separator, ICollection<CurvePoint2D> segmentSeparator, double time)
        {
            // Each function is sampled from its start up to the end time, each with its own
            // physical quantity.
            var mechanicalTorqueCurve =
                CurveCalculator.GetCurve(completeMechanicalTorqueFunction, Physical.Torque, time);

            var electricalTorqueCurve =
                CurveCalculator.GetCurve(completeElectricalTorqueFunction, Physical.ElectricalTorque, time);

            var rotarySpeedCurve =
                CurveCalculator.GetCurve(completeRotarySpeedFunction, Physical.SpeedRotative, time);

            // The keys match the motor shaft names that CreateMotorShaftChart and CreateSeries
            // expect. The separator collections pass through unchanged.
            var completeCurveValues =
                new Dictionary<string, ICollection<CurvePoint2D>>
                {
                    {
                        "MotorShaftSpeedCurve", rotarySpeedCurve
                    },
                    {
                        "MotorShaftTorqueCurve", mechanicalTorqueCurve
                    },
                    {
                        "MotorShaftElectricalTorqueCurve", electricalTorqueCurve
                    },
                    {
                        "Separator", separator
                    },
                    {
                        "SegmentSeparator", segmentSeparator
                    }
                };
            return completeCurveValues;
        }

        private Chart CreateChartForSpecificInputs(double width, double height,
            Dictionary<string, ICollection<CurvePoint2D>> curveDataCollection)
        {
            var pointSeries = new List<PointSeries>();
            // The lifted comparison gives true for a null inertia, false for 0 and true for any
            // other value, such as 1.2.
            pointSeries.AddRange(CreateSeries(curveDataCollection, _motionProfileAdapter.GetAssignedModelType(),
                _motorInertia?.Value != 0d));

            var chart = CreateChartControl(pointSeries, width, height);

            // The chart may be null, and then the legend styling is skipped and null is returned.
            if (chart != null)
            {
                chart.LegendOrientation = Orientation.Horizontal;
                chart.LegendPlacement = LegendPlacement.BottomCenter;
                chart.LegendBorderBrush = Brushes.Black;
                chart.LegendBorderThickness = new System.Windows.Thickness(1);
            }

            return chart;
        }
        
        public bool IsMotionProfileVisible()
        {
            // The motion profile chart counts as available only when the results include
            // LocationCurve.
            return _curveResults.CurveDataSeriesCollection.ContainsKey("LocationCurve");
        }

        public bool IsFirstTransmissionVisible()
        {
            // The visibility check uses the speed key, while CreateFirstTransmissionChart also
            // reads the torque key.
            return _curveResults.CurveDataSeriesCollection.ContainsKey("External1SpeedCurve");
        }

        public bool IsSecondTransmissionVisible()
        {
            return _curveResults.CurveDataSeriesCollection.ContainsKey("External2SpeedCurve");
        }

        public bool IsMotorOutputVisible()
        {
            // For a selected geared motor, visibility needs non-null, non-empty load data, because
            // those curves are rebuilt from it. Otherwise the results must contain
            // MotorShaftSpeedCurve.
            return (_isMotorSelected && _isGearedMotor) ? _motorLoadData is { Count: > 0 } :
                _curveResults.CurveDataSeriesCollection.ContainsKey("MotorShaftSpeedCurve");
        }

        public bool IsMotorGearOutputVisible()
        {
            // Depends only on the flag. CreateGearedMotorChart still indexes the four result keys
            // directly.
            return _isGearedMotor;
        }

        private CreateMotionProfileCurvesInput GetInputData()
        {
            // A default Transmission is always sent, whatever the mechanical system holds.
            var transmission = new Transmission();
            MechanicalSystemDefinition mechanicalSystemDefinition = null;
            // With a null adapter the call is skipped and the definition stays null.
            _mechanicalSystemAdapter?.TryGetMechanicalSystemDefinition(out mechanicalSystemDefinition);

            // New calculators are created for each input build, keyed by the axis id.
            IMechanicalSystemCalculator mechanicalSystemCalculator = _mechanicalSystemCalculatorFactory.Create(_axisId);
            IMotionProfileCalculator motionProfileCalculator = _motionProfileCalculatorFactory.Create(_axisId);

            // A null inertia is sent as 0. No load cycle data is given.
            return new CreateMotionProfileCurvesInput(
                mechanicalSystemCalculator,
                motionProfileCalculator,
                transmission,
                mechanicalSystemDefinition,
                _motorInertia?.Value ?? 0d,
                (LoadCycleData)null,
                true);
        }

        /// <summary>
        /// Create the series for the final curves
        /// </summary>
        /// <param name="curveDataSeriesCollection">The curve data points</param>
        /// <param name="modelType">The model type of the load</param>
        /// <param name="hasMotor">Indicates if a motor is selected at the moment</param>
        /// <returns>The series with values, id and ui controller information</returns>
        public static IList<PointSeries> CreateSeries(Dictionary<string, ICollection<CurvePoint2D>> curveDataSeriesCollection, ModelType modelType, bool hasMotor)
        {
            var seriesList = new List<PointSeries>();

            // Null or empty input yields an empty list, and the caller still builds a chart from
            // it.
            if (curveDataSeriesCollection == null || !curveDataSeriesCollection.Any())
            {
                return seriesList;
            }

            // this needs to be the index of the current YAxis of the currently created yAxis
            int axisNumber = 0;
            // The enumeration order of the dictionary decides which positional Y number each curve
            // gets.
            foreach (KeyValuePair<string, ICollection<CurvePoint2D>> singleCurveData in curveDataSeriesCollection)
            {
                // Cleared only for the two separator kinds, so every separator point survives.
                bool optimizeCurve = true;

                List<DataPoint> currentPoints = new List<DataPoint>();
                foreach (CurvePoint2D point in singleCurveData.Value)
                {
                    currentPoints.Add(new DataPoint(point.X, point.Y));
                }

                // Each series starts on the axis named after its position, Y0, Y1 and so on. Some
                // switch cases below replace that name.
                var currentSeries = new PointSeries()
                {
                    IsVisible = true,
                    AssociatedAxis = $"Y{axisNumber}",
                    Points = currentPoints,
                    IsLargeData = true
                };
                // The counter advances before any skip, so a curve dropped by continue still uses
                // up its Y number.
                axisNumber++;

                // Here the y-Values must be changed by +/- an Offset to differ between the different lines.
                // Switch to set Name, Kind, Offset, etc. for every curve
                
                if (curveDataSeriesCollection.Count > 6)
                {
                    // in case of linear movement what contains the MotionProfile Chart. We don't need electrical torque curve 
                    // but at this stage we couldn't figure out the linear movement. We are serching for such a line which has 
                    // 6 displayed curve definition. This will be the line with MotionProfile
                    // check if electrical curve shouldn't be at MotionProfile
                    if (!hasMotor && singleCurveData.Key == "MotorShaftElectricalTorqueCurve" )
                    {
                        // Electrical torque is left out of a large collection when there is no
                        // motor, as decided by the inertia check in CreateChartForSpecificInputs.
                        continue;
                    }

                    // In this branch the motor and feeder series move to fixed axes Y4, Y5 and Y6
                    // so they don't share positional axes with the motion curves.
                    switch (singleCurveData.Key)
                    {
                        case "LocationCurve":
                            currentSeries.Id = GetDistanceLabelId(modelType);
                            currentSeries.Kind = "BrownConnected2";
                            break;
                        case "SpeedCurve":
                            currentSeries.Id = GetVelocityLabelId(modelType);
                            currentSeries.Kind = "PurpleConnected2";
                            break;
                        case "AccelerationCurve":
                            currentSeries.Id = GetAccelerationLabelId(modelType);
                            currentSeries.Kind = "RedConnected2";
                            break;
                        // Linear Feeder Cases can never happen here, but it's good to have some regulation on this
                        case "MotorShaftSpeedCurve":
                        case "LinearFeederSpeedCurve":
                            currentSeries.Id = GetSpeedLabelId(modelType);
                            currentSeries.Kind = "GreenConnected2";
                            currentSeries.AssociatedAxis = "Y4";
                            break;
                        case "LinearFeederForceCurve":
                        case "MotorShaftTorqueCurve":
                            currentSeries.Id = GetEffectLabelId(modelType);
                            currentSeries.Kind = "BlueConnected2";
                            currentSeries.AssociatedAxis = "Y5";
                            break;
                        case "JerkCurve":
                            currentSeries.Id = GetJerkLabelId(modelType);
                            currentSeries.Kind = "PinkConnected2";
                            break;
                        // Separators share the hidden "Dummy" axis, and their points are not
                        // thinned.
                        case "Separator":
                            currentSeries.Id = "ID_Chart_Separator";
                            currentSeries.Kind = "Separator";
                            currentSeries.AssociatedAxis = "Dummy";
                            optimizeCurve = false;
                            break;
                        case "SegmentSeparator":
                            currentSeries.Id = "ID_Chart_SegmentSeparator";
                            currentSeries.Kind = "SegmentSeparator";
                            currentSeries.AssociatedAxis = "Dummy";
                            optimizeCurve = false;
                            break;
                        // Electrical torque here is dashed blue on its own Y6 axis, unlike the
                        // dotted red on Y1 in the last branch.
                        case "MotorShaftElectricalTorqueCurve":
                            currentSeries.Id = "Sizer_ID_Chart_MotorElectricalTorque";
                            currentSeries.Kind = "BlueDashed";
                            currentSeries.AssociatedAxis = "Y6";
                            break;
                        // Only in this branch is a key with no matching case dropped from the
                        // result.
                        default:
                            continue;
                    }
                }
                else if (curveDataSeriesCollection.ContainsKey("LocationCurve"))
                {
                    // This switch has no default, so a key without a case is still added with its
                    // positional axis and no Id or Kind.
                    switch (singleCurveData.Key)
                    {
                        case "LocationCurve":
                            currentSeries.Id = GetDistanceLabelId(modelType);
                            currentSeries.Kind = "BrownConnected2";
                            break;
                        case "SpeedCurve":
                            currentSeries.Id = GetVelocityLabelId(modelType);
                            currentSeries.Kind = "PurpleConnected2";
                            break;
                        case "AccelerationCurve":
                            currentSeries.Id = GetAccelerationLabelId(modelType);
                            currentSeries.Kind = "RedConnected2";
                            break;
                        case "JerkCurve":
                            currentSeries.Id = GetJerkLabelId(modelType);
                            currentSeries.Kind = "PinkConnected2";
                            break;
                        case "Separator":
                            currentSeries.Id = "ID_Chart_Separator";
                            currentSeries.Kind = "Separator";
                            currentSeries.AssociatedAxis = "Dummy";
                            optimizeCurve = false;
                            break;
                        case "SegmentSeparator":
                            currentSeries.Id = "ID_Chart_SegmentSeparator";
                            currentSeries.Kind = "SegmentSeparator";
                            currentSeries.AssociatedAxis = "Dummy";
                            optimizeCurve = false;
                            break;
                        //This case is to show linear feeder speed if it is selected even if the MotionProfile Curve is selected. We have 4 axises and 
                        //display definition objects, thus we need to display speed with proper axis. But not only axis is enough, move first speed of motor
                        //speed curve (which is at Y4) to second speed of the motor speed curve. Like that we have both motor speed and linear speed.
                        case "LinearFeederSpeedCurve":
                            currentSeries.Id = GetSpeedLabelId(modelType);
                            currentSeries.Kind = "GreenConnected2";
                            currentSeries.AssociatedAxis = "Y4";
                            break;
                    }
                }
                else
                {
                    // Speed and torque keep their positional axis. Only electrical torque and the
                    // separators get fixed axis names.
                    switch (singleCurveData.Key)
                    {
                        case "External1SpeedCurve":
                        case "External2SpeedCurve":
                        case "MotorGearSpeedCurve":
                        case "MotorShaftSpeedCurve":
                        case "LinearFeederSpeedCurve":
                            currentSeries.Id = GetSpeedLabelId(modelType);
                            currentSeries.Kind = "GreenConnected2";
                            break;
                        case "External1TorqueCurve":
                        case "External2TorqueCurve":
                        case "MotorGearTorqueCurve":
                        case "LinearFeederForceCurve":
                        case "MotorShaftTorqueCurve":
                            currentSeries.Id = GetEffectLabelId(modelType);
                            currentSeries.Kind = "BlueConnected2";
                            break;
                        // Electrical torque is put on Y1, the same axis AxisYLabels gives
                        // ID_Chart_ElectricalTorque.
                        case "MotorShaftElectricalTorqueCurve":
                            currentSeries.Id = "ID_Chart_ElectricalTorque";
                            currentSeries.Kind = "RedDotted";
                            currentSeries.AssociatedAxis = "Y1";
                            break;
                        case "Separator":
                            currentSeries.Id = "ID_Chart_Separator";
                            currentSeries.Kind = "Separator";
                            currentSeries.AssociatedAxis = "Dummy";
                            optimizeCurve = false;
                            break;
                        case "SegmentSeparator":
                            currentSeries.Id = "ID_Chart_SegmentSeparator";
                            currentSeries.Kind = "SegmentSeparator";
                            currentSeries.AssociatedAxis = "Dummy";
                            optimizeCurve = false;
                            break;
                    }
                }

                // Optimize curves after UI Display values are set for this curve
                if (optimizeCurve)
                {
                    // Thinning runs after the switch, so only series not marked as separators lose
                    // points.
                    currentSeries.Points = OptimizeCurve(currentSeries.Points);
                }

                // Every series that reaches this point is added, including the defaults from
                // branches without a default case.
                seriesList.Add(currentSeries);
            }

            return seriesList;
        }

        /// <summary>
        /// Removes the points of the input curve which are unnecessary (repeating values with less info).
        /// </summary>
        /// <param name="currentCurve">The input curve, to be optimized</param>
        /// <returns>An optimized list wich does not contain points where the y value is equal to both of its neighbours</returns>
        private static List<DataPoint> OptimizeCurve(IEnumerable<DataPoint> currentCurve)
        {
            // Neighbours are read from the original sequence, not from the thinned list, so a run
            // of equal Y values shrinks to its first and last point. For Y values 1, 1, 1, 2 the
            // kept values are 1, 1, 2, at indexes 0, 2 and 3.
            var newCurve = new List<DataPoint>();

            // For a List, Count and ElementAt use the count and indexer directly. Other sequences
            // would be enumerated again on each call.
            for (int i = 0; i < currentCurve.Count(); i++)
            {
                var valueList = currentCurve.ElementAt(i);
                DataPoint pref = null;
                DataPoint post = null;

                if (i > 0)
                {
                    pref = currentCurve.ElementAt(i - 1);
                }

                if (i < currentCurve.Count() - 1)
                {
                    post = currentCurve.ElementAt(i + 1);
                }

                // The first and last points are always kept, and any inner point whose Y differs
                // from at least one neighbour under IsEqual is kept too.
                if (pref == null || post == null || !valueList.Y.IsEqual(pref.Y) || !valueList.Y.IsEqual(post.Y))
                {
                    newCurve.Add(valueList);
                }
            }

            return newCurve;
        }

        /// <summary>
        /// Get the label id of the speed depending on the current machine type
        /// </summary>
        /// <param name="modelType">The model type of the machine</param>
        /// <returns>The resulting label id</returns>
        private static string GetSpeedLabelId(ModelType modelType)
        {
            string speedLabelId;
            // The result becomes the series Id and is then looked up in AxisYLabels by
            // CreateAxisY.
            switch (modelType)
            {
                // Linear-driven, rotary and any other type share the at-load speed label. Only
                // the linear motor differs.
                case ModelType.LinearDrivenModel:
                case ModelType.RotaryModel:
                    speedLabelId = "Sizer_ID_Chart_Speed_At_Load";
                    break;
                case ModelType.LinearModel:
                    speedLabelId = "ID_Chart_LinearFeeder_Speed";
                    break;
                default:
                    speedLabelId = "Sizer_ID_Chart_Speed_At_Load";
                    break;
            }

            return speedLabelId;
        }

        /// <summary>
        /// Get the label id of the torque (linear feeder force) depending on the current machine type
        /// </summary>
        /// <param name="modelType">The model type of the machine</param>
        /// <returns>The resulting label id</returns>
        private static string GetEffectLabelId(ModelType modelType)
        {
            string effectLabelId;
            // Only the linear model gets the force label. Linear-driven, rotary and any other type
            // get the torque-at-load label.
            switch (modelType)
            {
                case ModelType.LinearDrivenModel:
                case ModelType.RotaryModel:
                    effectLabelId = "Sizer_ID_Chart_Torque_At_Load";
                    break;
                case ModelType.LinearModel:
                    effectLabelId = "ID_Chart_Force";
                    break;
                default:
                    effectLabelId = "Sizer_ID_Chart_Torque_At_Load";
                    break;
            }

            return effectLabelId;
        }

        /// <summary>
        /// Get the label id of the acceleration depending on the current machine type
        /// </summary>
        /// <param name="modelType">The model type of the machine</param>
        /// <returns>The resulting label id</returns>
        private static string GetAccelerationLabelId(ModelType modelType)
        {
            string accelerationLabelId;
            // The result becomes the series Id, which is then looked up in AxisYLabels.
            switch (modelType)
            {
                case ModelType.LinearDrivenModel:
                case ModelType.LinearModel:
                    accelerationLabelId = "ID_Chart_Acceleration";
                    break;
                // Rotary uses angular labels. Every other type, the default included, uses the
                // linear label.
                case ModelType.RotaryModel:
                    accelerationLabelId = "ID_Chart_Angular_Acceleration";
                    break;
                default:
                    accelerationLabelId = "ID_Chart_Acceleration";
                    break;
            }

            return accelerationLabelId;
        }

        /// <summary>
        /// Get the label id of the velocity depending on the current machine type
        /// </summary>
        /// <param name="modelType">The model type of the machine</param>
        /// <returns>The resulting label id</returns>
        private static string GetVelocityLabelId(ModelType modelType)
        {
            string velocityLabelId;
            // Rotary models get the angular velocity label; linear, linear-driven and default
            // types get the linear one.
            switch (modelType)
            {
                case ModelType.LinearDrivenModel:
                case ModelType.LinearModel:
                    velocityLabelId = "ID_Chart_Velocity";
                    break;
                case ModelType.RotaryModel:
                    velocityLabelId = "ID_Chart_Angular_Velocity";
                    break;
                default:
                    velocityLabelId = "ID_Chart_Velocity";
                    break;
            }

            return velocityLabelId;
        }

        /// <summary>
        /// Get the label id of the distance depending on the current machine type
        /// </summary>
        /// <param name="modelType">The model type of the machine</param>
        /// <returns>The resulting label id</returns>
        private static string GetDistanceLabelId(ModelType modelType)
        {
            string distanceLabelId;
            // Rotary models get the angle label; every other type gets distance.
            switch (modelType)
            {
                case ModelType.LinearDrivenModel:
                case ModelType.LinearModel:
                    distanceLabelId = "ID_Chart_Distance";
                    break;
                case ModelType.RotaryModel:
                    distanceLabelId = "ID_Chart_Angle";
                    break;
                default:
                    distanceLabelId = "ID_Chart_Distance";
                    break;
            }

            return distanceLabelId;
        }

        /// <summary>
        /// Get the label id of the jerk depending on the current machine type
        /// </summary>
        /// <param name="modelType">The model type of the machine</param>
        /// <returns>The resulting label id</returns>
        private static string GetJerkLabelId(ModelType modelType)
        {
            string jerkLabelId;
            // Rotary models get the angular jerk label; all other types, the default included, get
            // the linear jerk label.
            switch (modelType)
            {
                case ModelType.LinearDrivenModel:
                case ModelType.LinearModel:
                    jerkLabelId = "ID_Chart_Jerk";
                    break;
                case ModelType.RotaryModel:
                    jerkLabelId = "ID_Chart_Angular_Jerk";
                    break;
                default:
                    jerkLabelId = "ID_Chart_Jerk";
                    break;
            }

            return jerkLabelId;
        }
    }
}
