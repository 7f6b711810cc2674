using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.DataTypes;
using Desktop.Common.UI.Frontend.ChartControl;
using Cyravex.Base.Ui.Controls;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Axis = Cyravex.Base.Ui.Controls.Axis;

namespace Desktop.Motor.UI.Printing
{
    /// <summary>
    /// Creator of charts displaying motor information
    /// </summary>
    public class MotorSpeedCurveCreator : ChartCreator, IMotorCurveCreator
    {
        /// <summary>
        /// Has to be set by user before drawing a chart (normally done via neighbouring MCs)
        /// </summary>
        private bool IsLinearMotor { get; set; }
        
        /// <summary>
        /// Gets a value indicating whether power curves should be created
        /// </summary>
        private bool CreatePowerCurves { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorSpeedCurveCreator"/> class.
        /// </summary>
        public MotorSpeedCurveCreator()
        {
            // The defaults give a rotary torque chart.
            CreatePowerCurves = false;
            IsLinearMotor = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MotorSpeedCurveCreator"/> class.
        /// </summary>
        public MotorSpeedCurveCreator(bool createPowerCurves, bool isLinearMotor)
        {
            CreatePowerCurves = createPowerCurves;
            IsLinearMotor = isLinearMotor;
        }

        /// <summary>
        /// Defines the labels for the y axis used in a motor chart
        /// </summary>
        public override Dictionary<string, AxisLabel> AxisYLabels
        {
            get
            {
                // The linear check comes first, so a linear creator always shows force even when
                // power curves were requested.
                if (IsLinearMotor)
                {
                    return new Dictionary<string, AxisLabel>
                    {
                        {
                            "ID_Chart_Force", new AxisLabel
                            {
                                LabelId = "ID_Force", AssociatedAxis = "Y0", UnitId = "ID_UnitForceAxis"
                            }
                        }
                    };
                }
                // The power or torque choice is made on every read, so the label follows the flag
                // even while it is being swapped temporarily.
                return CreatePowerCurves
                    ? new Dictionary<string, AxisLabel>
                      {
                          {
                              "ID_Chart_Power", new AxisLabel
                              {
                                  LabelId = "ID_Power", AssociatedAxis = "Y0", UnitId = "ID_kW"
                              }
                          }
                      }
                    : new Dictionary<string, AxisLabel>
                      {
                          {
                              "ID_Chart_Torque", new AxisLabel
                              {
                                  LabelId = "ID_Torque", AssociatedAxis = "Y0", UnitId = "ID_Nm"
                              }
                          }
                      };
            }
        }

        /// <summary>
        /// Defines the label for the x axis used in a motor chart
        /// </summary>
        public override AxisLabel AxisXLabel
        {
            get
            {
                // The x label switches together with the y label, so both axes must read the same
                // flag at the moment of drawing.
                if (IsLinearMotor)
                {
                    return new AxisLabel
                           {
                               LabelId = "ID_Velocity", AssociatedAxis = "X", UnitId = "ID_UnitVelocityAxis"
                           };
                }
                return new AxisLabel
                       {
                           LabelId = "ID_RotationSpeed", AssociatedAxis = "X", UnitId = "ID_rpm"
                       };
            }
        }

        /// <summary>
        /// Creates a motor <see cref="Chart"/> for printing and configuration by using the specified <paramref name="detailsInformation" /> and the given bounds.
        /// Depending on <see cref="CreatePowerCurves" />, either the performance or the power chart is created.
        /// </summary>
        /// <param name="detailsInformation">The details information.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns>
        /// A motor <see cref="Chart" />.
        /// </returns>
        public Chart CreateMotorChart(GetMotorDetailsResult detailsInformation, double width, double height)
        {
            // With a null curve list every curve counts as visible, so the axis range covers every
            // curve and load point that has data. The boundaries are then passed on, so series
            // creation does not work them out again.
            GetChartBoundaries(GetCurveInfo(detailsInformation), null, out var xMin, out var xMax, out var yMin, out var yMax);

            // Take every curve except integrated curves. They will be treated in the individual printing contexts.
            var chartCreatorCurveData = CreateSeries(detailsInformation, null, new[] { xMin, xMax, yMin, yMax })
                .Where(x => x.Id != "Sizer_ID_MmaxCurve_Integrated"
                            && x.Id != "Sizer_ID_S1Curve_Integrated")
                .ToList();
            return CreateCompleteChart(width, height, chartCreatorCurveData);
        }

        /// <summary>
        /// Creates a motor <see cref="Chart" /> for printing and configuration by using the specified <paramref name="detailsInformation" /> and the given bounds.
        /// Depending on <see cref="CreatePowerCurves" />, either the performance or the power chart is created.
        /// </summary>
        /// <param name="detailsInformation">The details information.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns>
        /// A motor <see cref="Chart" />.
        /// </returns>
        public Chart CreateLinearMotorChart(GetLinearMotorDetailsResult detailsInformation, double width, double height)
        {
            var linearMotor = IsLinearMotor;
            // The linear flag is forced on before GetCurveInfo runs, so the CurveInfos built here
            // and the axis labels both use force and velocity, even on an instance made for rotary
            // motors. The old value is put back at the end, so later charts from the same instance
            // keep their configured mode.
            IsLinearMotor = true;
            GetChartBoundaries(GetCurveInfo(detailsInformation), null, out var xMin, out var xMax, out var yMin, out var yMax);
            
            var chartCreatorPointSeriesCollection = CreateSeries(detailsInformation, null, new[] { xMin, xMax, yMin, yMax });
            var chart = CreateCompleteChart(width, height, chartCreatorPointSeriesCollection);
            IsLinearMotor = linearMotor;
            return chart;
        }

        /// <summary>
        /// Creates a geared motor <see cref="Chart" /> for printing and configuration by using the specified <paramref name="detailsInformation" /> and the given bounds.
        /// Depending on <see cref="CreatePowerCurves" />, either the performance or the power chart is created.
        /// </summary>
        /// <param name="detailsInformation">The details information.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns>
        /// A motor <see cref="Chart" />.
        /// </returns>
        public Chart CreateGearedMotorChart(GetGearedMotorDetailsResult detailsInformation, double width, double height)
        {
            GetChartBoundaries(GetCurveInfo(detailsInformation), null, out var xMin, out var xMax, out var yMin, out var yMax);

            // Take every curve except integrated curves. They will be treated in the individual printing contexts.
            var chartCreatorCurveData = CreateSeries(detailsInformation, null, new[] { xMin, xMax, yMin, yMax })
                .Where(x => x.Id != "Sizer_ID_MmaxCurve_Integrated"
                            && x.Id != "Sizer_ID_S1Curve_Integrated")
                .ToList();
            return CreateCompleteChart(width, height, chartCreatorCurveData);
        }
        /// <summary>
        /// Used to create data displayed in printings and configuration of complete motor with integrated components.
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="curvesToDraw"></param>
        /// <returns></returns>
        private Chart CreateCompleteChart(double width, double height, List<PointSeries> curvesToDraw)
        {
            var chart = CreateChart(curvesToDraw, width, height);
            // CreateChart may return null, and legend and axis fixes are applied only to a real
            // chart.
            if (chart != null)
            {
                // The legend sits in its own bottom panel, so it never covers curves in the
                // printed page.
                SetLegend(chart);
                FixYAxisMinValue(chart);
            }

            return chart;
        }

        /// <summary>
        /// Creates a geared motor <see cref="Chart" /> for printing and configuration by using the specified <paramref name="detailsInformation" /> and the given bounds.
        /// Depending on <see cref="CreatePowerCurves" />, either the performance or the power chart is created.
        /// </summary>
        /// <param name="detailsInformation">The details information.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns>
        /// A motor <see cref="Chart" />.
        /// </returns>
        public Chart CreateGearedMotorChart(GetDriveSystemDetailsResult detailsInformation, double width, double height)
        {
            GetChartBoundaries(GetCurveInfo(detailsInformation), null, out var xMin, out var xMax, out var yMin, out var yMax);

            var chartCreatorPointSeriesCollection = CreateSeries(detailsInformation, null, new[] { xMin, xMax, yMin, yMax });
            return CreateCompleteChart(width, height, chartCreatorPointSeriesCollection);
        }

        /// <summary>
        /// Creates a adapter geared motor <see cref="Chart" /> for printing and configuration by using the specified <paramref name="detailsInformation" /> and the given bounds.
        /// Depending on <see cref="CreatePowerCurves" />, either the performance or the power chart is created.
        /// </summary>
        /// <param name="detailsInformation">The details information.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns>
        /// A motor <see cref="Chart" />.
        /// </returns>
        public Chart CreateAdapterGearedMotorChart(GetAdapterGearedMotorDetailsResult detailsInformation, double width, double height)
        {
            GetChartBoundaries(GetCurveInfo(detailsInformation), null, out var xMin, out var xMax, out var yMin, out var yMax);

            var chartCreatorPointSeriesCollection = CreateSeries(detailsInformation, null, new[] { xMin, xMax, yMin, yMax });
            return CreateCompleteChart(width, height, chartCreatorPointSeriesCollection);
        }

        /// <summary>
        /// Creates the motor chart.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="detailsInformation">The details information.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <returns></returns>
        public Chart CreateMotorChart<T>(T detailsInformation, double width, double height)
        {
            // The cases are tested in order and the first matching type wins, so the linear result
            // is checked before the rotary one. An unknown type returns null rather than throwing.
            switch (detailsInformation)
            {
                case GetLinearMotorDetailsResult motor:
                    return CreateLinearMotorChart(motor, width, height);
                case GetMotorDetailsResult motor1:
                    return CreateMotorChart(motor1, width, height);
                case GetGearedMotorDetailsResult motor1:
                    return CreateGearedMotorChart(motor1, width, height);
                case GetDriveSystemDetailsResult motor1:
                    return CreateGearedMotorChart(motor1, width, height);
                case GetAdapterGearedMotorDetailsResult motor1:
                    return CreateAdapterGearedMotorChart(motor1, width, height);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates the AxisY data elements based on the pointseries out of the kinds ID_MmaxCurve and ID_FmaxCurve.
        /// </summary>
        /// <param name="pointSeries">The point series.</param>
        /// <param name="yMinMaxPoints">The yMinMaxPoints.</param>
        /// <returns></returns>
        public override List<Cyravex.Base.Ui.Controls.Axis> CreateAxisY(IList<PointSeries> pointSeries, Dictionary<string, AxisMinMaxPoints> yMinMaxPoints)
        {
            var list = new List<Cyravex.Base.Ui.Controls.Axis>();
            if (yMinMaxPoints == null || yMinMaxPoints.Count == 0)
            {
                return list;
            }

            // The axis is scaled from the first maximum curve found among rotary, linear and
            // system ids. If none of them is present, no Y axis is created at all.
            var curve = pointSeries.FirstOrDefault(p => p.Id == "ID_MmaxCurve" || p.Id == "ID_FmaxCurve" || p.Id == "Sizer_ID_MmaxCurve_System");
            if (curve == null)
            {
                return list;
            }

            // AxisYLabels always holds exactly one entry, so the first entry is the only label.
            // The indexer throws KeyNotFoundException if the limits have no entry for its axis,
            // which is "Y0".
            var axisYElement = AxisYLabels.FirstOrDefault().Value;
            var dynamicLimits = yMinMaxPoints[axisYElement.AssociatedAxis];

            var axis = CreateAxisYElement(curve, axisYElement.AssociatedAxis, axisYElement.LabelId, dynamicLimits, axisYElement.Alignment, axisYElement.UnitId);
            // The axis colour is set after creation, so it replaces whatever CreateAxisYElement
            // chose.
            axis.AxisColor = new SolidColorBrush(Colors.Gray);
            list.Add(axis);

            return list;
        }

        /// <summary>
        /// Creates the Z-order of the displayed curves.
        /// </summary>
        /// <returns></returns>
        public override List<DisplayDefinition> CreateDisplayDefinitions()
        {
            // get the displaydefintions from the dictionary
            var displayDefinitionDictionary = new ResourceDictionary
                                              {
                                                  Source =
                                                      new Uri(
                                                              "pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Controls/DisplayDefinitions.xaml",
                                                              UriKind.Absolute)
                                              };
            // A new dictionary is loaded on every call. The cast throws InvalidCastException if
            // the resource is not a DisplayDefinition array, and a missing key gives null, which
            // then fails in ToList.
            var displayDefinitions = (DisplayDefinition[])displayDefinitionDictionary["MotorDisplayDefinitions"];

            return displayDefinitions.ToList();
        }

        /// <summary>
        /// Sets up the format of the legend in the chart control
        /// </summary>
        /// <param name="chart">the motor chart</param>
        private void SetLegend(Chart chart)
        {
            chart.LegendPlacement = LegendPlacement.Bottom;
            chart.LegendOrientation = Orientation.Horizontal;
            chart.LegendBorderThickness = new Thickness(1);
            chart.LegendBorderBrush = Brushes.Black;
        }
        
        /// <summary>
        /// Get CurveInfo from ApplicationService Result
        /// </summary>
        /// <param name="detailsInformation"></param>
        /// <returns></returns>
        private CurveInfos GetCurveInfo(GetMotorDetailsResult detailsInformation)
        {
            var createPowerCurves = CreatePowerCurves;
            var isLinearMotor = IsLinearMotor;
            var maxTorqueCurve = detailsInformation.MaxTorqueCurve;
            var continousCurve = detailsInformation.ContinousCurve;
            var alternativeContinuousCurve = detailsInformation.AlternativeContinuousCurve;
            // When speed is limited by vector control, the voltage limit curves are dropped and
            // the adjusted rated speed separator is drawn instead, so the two never appear
            // together for this motor type.
            var voltageLimitCurve = detailsInformation.IsSpeedLimitedDueToVectorControl ? null : detailsInformation.VoltageLimitCurve;
            var maxTorqueCurveWithStf = detailsInformation.MaxTorqueCurveWithStf;
            var voltageLimitCurveWithStf = detailsInformation.IsSpeedLimitedDueToVectorControl ? null : detailsInformation.VoltageLimitCurveWithStf;
            // The two integrated curves are read crosswise here, maximum into the continuous slot
            // and continuous into the maximum slot. CreateSeries pairs them by these same slot
            // names.
            var continuousCurveIntegrated = detailsInformation.IntegratedComponentsData?.MotorData?.MaxCurve;
            var maxCurveIntegrated = detailsInformation.IntegratedComponentsData?.MotorData?.ContinuousCurve;
            var loadEnvelopeCurve = detailsInformation.LoadEnvelopeCurve;
            var thermalLoadPoint = detailsInformation.DimensioningResults?.ThermalLoadPoint;
            var peakLoadPoint = detailsInformation.DimensioningResults?.PeakLoadPoint;
            var peakElectricalBrakingPoint =
                detailsInformation.CompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint;
            // This is set only when speed is limited by vector control. It is the reverse of the
            // voltage limit condition above, so exactly one of the two is non-null whenever its
            // data exists.
            double? ratedSpeedAdjusted = detailsInformation.IsSpeedLimitedDueToVectorControl
                                             ? detailsInformation.CompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted
                                             : null;
            var optimizedFor = detailsInformation.MotorProductData?.OperationalData?.OptimizedFor;
            var loadCharacteristics = detailsInformation.LoadCharacteristics;
            // The speed limit without VPM is drawn only when the product data allows VPM. A false
            // or missing flag leaves it null, and then no separator line is drawn.
            double? maxSpeedWithoutVpm = detailsInformation.CompleteDimensioningData?.ProductData?.OperationalData?.Allow_vpm == true
                ? detailsInformation.AdjustedData?.MaxSpeedWithoutVpm?.Value
                : null;

            var isForCraneMotor = IsOrderNumberOfCranesMotor(detailsInformation.OrderNumber);
            return new CurveInfos(
                                  createPowerCurves,
                                  isLinearMotor,
                                  maxTorqueCurve,
                                  continousCurve,
                                  alternativeContinuousCurve,
                                  voltageLimitCurve,
                                  maxTorqueCurveWithStf,
                                  voltageLimitCurveWithStf,
                                  continuousCurveIntegrated,
                                  maxCurveIntegrated,
                                  loadEnvelopeCurve,
                                  thermalLoadPoint,
                                  peakLoadPoint,
                                  peakElectricalBrakingPoint,
                                  ratedSpeedAdjusted,
                                  optimizedFor,
                                  loadCharacteristics,
                                  maxSpeedWithoutVpm,
                                  isForCraneMotor);
        }

        /// <summary>
        /// Get CurveInfo from ApplicationService Result
        /// </summary>
        /// <param name="detailsInformation"></param>
        /// <returns></returns>
        private CurveInfos GetCurveInfo(GetLinearMotorDetailsResult detailsInformation)
        {
            var createPowerCurves = CreatePowerCurves;
            var isLinearMotor = IsLinearMotor;
            var maxTorqueCurve = detailsInformation?.MaxForceCurve;
            var continousCurve = detailsInformation?.ContinuousCurve;
            var maxTorqueCurveWithStf = detailsInformation?.MaxForceCurveWithStf;
            // The load envelope is copied into a list, because the boundary and series code expect
            // List<CurvePoint2D>.
            var loadEnvelopeCurve = detailsInformation?.LoadEnvelopeCurve?.ToList();
            var thermalLoadPoint = detailsInformation?.DimensioningResults?.ThermalLoadPoint;
            var peakLoadPoint = detailsInformation?.DimensioningResults?.PeakLoadPoint;
            var peakElectricalBrakingPoint = detailsInformation?.CompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint;
            var loadCharacteristics = detailsInformation?.LoadCharacteristics;
            
            // Linear motors carry no alternative continuous curve, voltage limits, integrated
            // curves, separators or optimization, and are never treated as crane motors.
            return new CurveInfos(
                                  createPowerCurves,
                                  isLinearMotor,
                                  maxTorqueCurve,
                                  continousCurve,
                                  null,
                                  null,
                                  maxTorqueCurveWithStf,
                                  null,
                                  null,
                                  null,
                                  loadEnvelopeCurve,
                                  thermalLoadPoint,
                                  peakLoadPoint,
                                  peakElectricalBrakingPoint,
                                  null,
                                  null,
                                  loadCharacteristics,
                                  null,
                                  false);
        }
        
        /// <summary>
        /// Get CurveInfo from ApplicationService Result
        /// </summary>
        /// <param name="detailsInformation"></param>
        /// <returns></returns>
        private CurveInfos GetCurveInfo(GetGearedMotorDetailsResult detailsInformation)
        {
            var motorCompleteDimensioningData = detailsInformation.GearedMotorData?.MotorCompleteDimensioningData;
            var createPowerCurves = CreatePowerCurves;
            var isLinearMotor = IsLinearMotor;
            var maxTorqueCurve = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor;
            var continousCurve = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.ContinuousCurveAccessor;
            var alternativeContinuousCurve = motorCompleteDimensioningData?.AlternativeContinuousCurve;
            var voltageLimitCurve = detailsInformation.IsSpeedLimitedDueToVectorControl 
                ? null : motorCompleteDimensioningData?.AdjustedData?
                                                      .MotorCurvesAdjusted?.VoltageLimitCurveAccessor;
            var maxTorqueCurveWithStf = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveWithStfAccessor;
            var voltageLimitCurveWithStf =
                detailsInformation.IsSpeedLimitedDueToVectorControl 
                    ? null
                    : motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.VoltageLimitCurveWithStfAccessor;
            var continuousCurveIntegrated = detailsInformation.IntegratedComponentsData?.MotorData?.MaxCurve;
            var maxCurveIntegrated = detailsInformation.IntegratedComponentsData?.MotorData?.ContinuousCurve;
            var loadEnvelopeCurve = motorCompleteDimensioningData?.LoadEnvelopeCurve;
            var thermalLoadPoint = motorCompleteDimensioningData?.DimensioningResults?.ThermalLoadPoint;
            var peakLoadPoint = motorCompleteDimensioningData?.DimensioningResults?.PeakLoadPoint;
            var peakElectricalBrakingPoint = motorCompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint;
            double? ratedSpeedAdjusted = detailsInformation.IsSpeedLimitedDueToVectorControl 
                ? motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted
                : null;
            var optimizedFor = detailsInformation.GearedMotorCatalogData?.OptimizedFor;
            var loadCharacteristics = motorCompleteDimensioningData?.LoadCharacteristics;
            double? maxSpeedWithoutVpm = motorCompleteDimensioningData?.ProductData?.OperationalData?.Allow_vpm == true
                ? motorCompleteDimensioningData?.AdjustedData?.MaxSpeedWithoutVpm?.Value
                : null;

            var isForCraneMotor = IsOrderNumberOfCranesMotor(detailsInformation.OrderNumber);
            return new CurveInfos(
                                  createPowerCurves,
                                  isLinearMotor,
                                  maxTorqueCurve,
                                  continousCurve,
                                  alternativeContinuousCurve,
                                  voltageLimitCurve,
                                  maxTorqueCurveWithStf,
                                  voltageLimitCurveWithStf,
                                  continuousCurveIntegrated,
                                  maxCurveIntegrated,
                                  loadEnvelopeCurve,
                                  thermalLoadPoint,
                                  peakLoadPoint,
                                  peakElectricalBrakingPoint,
                                  ratedSpeedAdjusted,
                                  optimizedFor,
                                  loadCharacteristics,
                                  maxSpeedWithoutVpm,
                                  isForCraneMotor);
        }

        /// <summary>
        /// Get CurveInfo from ApplicationService Result
        /// </summary>
        /// <param name="detailsInformation"></param>
        /// <returns></returns>
        private CurveInfos GetCurveInfo(GetDriveSystemDetailsResult detailsInformation)
        {
            var motorCompleteDimensioningData = detailsInformation.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData;
            var createPowerCurves = CreatePowerCurves;
            var isLinearMotor = IsLinearMotor;
            var maxTorqueCurve = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor;
            var continousCurve = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.ContinuousCurveAccessor;
            var alternativeContinuousCurve = motorCompleteDimensioningData?.AlternativeContinuousCurve;
            // Unlike the other rotary overloads, drive systems keep their voltage limit curves
            // regardless of vector control, and never draw the rated speed separator.
            var voltageLimitCurve = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.VoltageLimitCurveAccessor;
            var maxTorqueCurveWithStf = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveWithStfAccessor;
            var voltageLimitCurveWithStf = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.VoltageLimitCurveWithStfAccessor;
            // Drive systems have no integrated components, so the system curve ids are never used
            // for them.
            var continuousCurveIntegrated = (ICurve2DAccessor)null;
            var maxCurveIntegrated = (ICurve2DAccessor)null;
            var loadEnvelopeCurve = motorCompleteDimensioningData?.LoadEnvelopeCurve;
            var thermalLoadPoint = motorCompleteDimensioningData?.DimensioningResults?.ThermalLoadPoint;
            var peakLoadPoint = motorCompleteDimensioningData?.DimensioningResults?.PeakLoadPoint;
            var peakElectricalBrakingPoint = motorCompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint;
            // A null value here means no VPM separator is drawn for drive systems.
            double? ratedSpeedAdjusted = null;
            var optimizedFor = detailsInformation.GearedMotorCatalogData?.OptimizedFor;
            var loadCharacteristics = motorCompleteDimensioningData?.LoadCharacteristics;
            var maxSpeedWithoutVpm = (double?)null;
            // For drive systems the crane check uses the order number including short options.
            var isForCraneMotor = IsOrderNumberOfCranesMotor(detailsInformation.GearedMotorOrDriveSystemData?.OrdernumberInclShortOptions);
            return new CurveInfos(
                                  createPowerCurves,
                                  isLinearMotor,
                                  maxTorqueCurve,
                                  continousCurve,
                                  alternativeContinuousCurve,
                                  voltageLimitCurve,
                                  maxTorqueCurveWithStf,
                                  voltageLimitCurveWithStf,
                                  continuousCurveIntegrated,
                                  maxCurveIntegrated,
                                  loadEnvelopeCurve,
                                  thermalLoadPoint,
                                  peakLoadPoint,
                                  peakElectricalBrakingPoint,
                                  ratedSpeedAdjusted,
                                  optimizedFor,
                                  loadCharacteristics,
                                  maxSpeedWithoutVpm,
                                  isForCraneMotor);
        }
        
        /// <summary>
        /// Get CurveInfo from ApplicationService Result
        /// </summary>
        /// <param name="detailsInformation"></param>
        /// <returns></returns>
        private CurveInfos GetCurveInfo(GetAdapterGearedMotorDetailsResult detailsInformation)
        {
            var motorCompleteDimensioningData = detailsInformation.GearedMotorData?.MotorCompleteDimensioningData;
            var createPowerCurves = CreatePowerCurves;
            var isLinearMotor = IsLinearMotor;
            var maxTorqueCurve = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor;
            var continousCurve = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.ContinuousCurveAccessor;
            var alternativeContinuousCurve = motorCompleteDimensioningData?.AlternativeContinuousCurve;
            var voltageLimitCurve = detailsInformation.IsSpeedLimitedDueToVectorControl
                                        ? null
                                        : motorCompleteDimensioningData?.AdjustedData?
                                                                       .MotorCurvesAdjusted?.VoltageLimitCurveAccessor;
            var maxTorqueCurveWithStf = motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.MaxCurveWithStfAccessor;
            var voltageLimitCurveWithStf = detailsInformation.IsSpeedLimitedDueToVectorControl
                                               ? null
                                               : motorCompleteDimensioningData?.AdjustedData?.MotorCurvesAdjusted?.VoltageLimitCurveWithStfAccessor;
            var continuousCurveIntegrated = (ICurve2DAccessor)null;
            var maxCurveIntegrated = (ICurve2DAccessor)null;
            var loadEnvelopeCurve = motorCompleteDimensioningData?.LoadEnvelopeCurve;
            var thermalLoadPoint = motorCompleteDimensioningData?.DimensioningResults?.ThermalLoadPoint;
            var peakLoadPoint = motorCompleteDimensioningData?.DimensioningResults?.PeakLoadPoint;
            var peakElectricalBrakingPoint = motorCompleteDimensioningData?.ElectricalBrakingChecksResult?.MotorBrakingLoadPoint;
            double? ratedSpeedAdjusted = detailsInformation.IsSpeedLimitedDueToVectorControl
                                             ? motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted
                                             : null;
            var optimizedFor = detailsInformation.GearedMotorCatalogData?.OptimizedFor;
            var loadCharacteristics = motorCompleteDimensioningData?.LoadCharacteristics;
            double? maxSpeedWithoutVpm = motorCompleteDimensioningData?.ProductData?.OperationalData?.Allow_vpm == true
                ? motorCompleteDimensioningData?.AdjustedData?.MaxSpeedWithoutVpm?.Value
                : null;

            // Adapter geared motors are checked against the motor order number, not the geared
            // unit's.
            var isForCraneMotor = IsOrderNumberOfCranesMotor(detailsInformation.MotorOrderNumber);
            return new CurveInfos(
                                  createPowerCurves,
                                  isLinearMotor,
                                  maxTorqueCurve,
                                  continousCurve,
                                  alternativeContinuousCurve,
                                  voltageLimitCurve,
                                  maxTorqueCurveWithStf,
                                  voltageLimitCurveWithStf,
                                  continuousCurveIntegrated,
                                  maxCurveIntegrated,
                                  loadEnvelopeCurve,
                                  thermalLoadPoint,
                                  peakLoadPoint,
                                  peakElectricalBrakingPoint,
                                  ratedSpeedAdjusted,
                                  optimizedFor,
                                  loadCharacteristics,
                                  maxSpeedWithoutVpm,
                                  isForCraneMotor);
        }
        
        /// <summary>
        /// Get the boundaries of the chart by a List of pointseries
        /// </summary>
        /// <param name="curveInfos">The result of application.</param>
        /// <param name="currentCurveList"></param>
        /// <param name="xMin">The x minimum.</param>
        /// <param name="xMax">The x maximum.</param>
        /// <param name="yMin">The y minimum.</param>
        /// <param name="yMax">The y maximum.</param>
        private void GetChartBoundaries(CurveInfos curveInfos, List<PointSeries> currentCurveList,
                                        out double xMin, out double xMax, out double yMin, out double yMax)
        {
            // All four bounds start at zero. xMin and yMin are never changed afterwards, so axes
            // computed here always start at the origin.
            xMin = 0;
            xMax = 0;
            yMin = 0;
            yMax = 0;

            // With no curve info the chart gets a zero-sized range of 0 to 0 on both axes.
            if (curveInfos == null)
            {
                return;
            }

            // get the legth of all possible curves
            var continuousCurve = curveInfos.ContinousCurve;
            var loadEnvelopeCurve = curveInfos.LoadEnvelopeCurve;
            var baseLoadCurve = curveInfos.LoadCharacteristics?.RelevantBaseloadCurvePoints?.ToList();
            var maxTorqueCurve = curveInfos.MaxTorqueCurve;
            var maxTorqueCurveWithStf = curveInfos.MaxTorqueCurveWithStf;
            var voltageLimitCurve = curveInfos.VoltageLimitCurve;
            var voltageLimitCurveWithStf = curveInfos.VoltageLimitCurveWithStf;
            var thermalLoadPoint = curveInfos.ThermalLoadPoint;
            var peakLoadPoint = curveInfos.PeakLoadPoint;
            var baseLoadAdditionalLoadCurve = curveInfos.LoadCharacteristics?.AdditionalBaseloadPoints?.ToList();
            var overloadAdditionalLoadCurve = curveInfos.LoadCharacteristics?.AdditionalOverloadPoints?.ToList();
            var overLoadCurve = curveInfos.LoadCharacteristics?.RelevantOverloadCurvePoints?.ToList();
            var peakElectricalBrakingPoint = curveInfos.PeakElectricalBrakingPoint;
            // Crane motors show an S9 curve in place of S1. The visibility lookup must use the
            // same id that GetS1CurveIds assigns, or hiding that curve would not shrink the axes.
            var seriesID = curveInfos.Is4CraneMotor ? "ID_S9Curve" : "ID_S1Curve";

            var curveVisibility = GetCurveVisibility(currentCurveList, seriesID);
            // Both the base load curve and the load envelope follow the visibility of
            // "ID_LoadCurve", so hiding that one series removes both from the axis range.
            var baseLoadCurveVisibility = GetCurveVisibility(currentCurveList, "ID_LoadCurve");
            var loadEnvelopeCurveVisibility = GetCurveVisibility(currentCurveList, "ID_LoadCurve");
            var maxTorqueCurveVisibilty = GetCurveVisibility(currentCurveList, "ID_MmaxCurve");
            var maxTorqueCurveWithStfVisibilty = GetCurveVisibility(currentCurveList, "ID_MmaxCurveWithStf");
            var voltageLimitVisibility = GetCurveVisibility(currentCurveList, "ID_VoltageLimitCurve");
            var voltageLimitCurveWithStfVisibility = GetCurveVisibility(currentCurveList, "ID_VoltageLimitCurveWithStf");
            var thermalLoadPointVisibility = GetCurveVisibility(currentCurveList, "ID_ThermalLoadPoint");
            var peakLoadPointVisibility = GetCurveVisibility(currentCurveList, "ID_PeakLoadPoint");
            var baseLoadAdditionalLoadCurveVisibility = GetCurveVisibility(currentCurveList, "ID_Curve_BaseLoadPoints");
            var overloadAdditionalLoadCurveVisibility = GetCurveVisibility(currentCurveList, "ID_Curve_OverloadPoints");
            var overLoadCurveVisibility = GetCurveVisibility(currentCurveList, "ID_Curve_OverLoad");
            var peakElectricalBrakingPointVisibility = GetCurveVisibility(currentCurveList, "ID_PeakElectricalBrakingPoint");

            xMax = GetXMax(continuousCurve, 
                           loadEnvelopeCurve, 
                           baseLoadCurve,
                           maxTorqueCurve, 
                           maxTorqueCurveWithStf,
                           voltageLimitCurve, 
                           voltageLimitCurveWithStf, 
                           thermalLoadPoint, 
                           peakLoadPoint, 
                           baseLoadAdditionalLoadCurve, 
                           overloadAdditionalLoadCurve, 
                           overLoadCurve, 
                           peakElectricalBrakingPoint,
                            curveVisibility,
                            baseLoadCurveVisibility,
                            loadEnvelopeCurveVisibility,
                            maxTorqueCurveVisibilty,
                            maxTorqueCurveWithStfVisibilty,
                            voltageLimitVisibility,
                            voltageLimitCurveWithStfVisibility,
                            thermalLoadPointVisibility,
                            peakLoadPointVisibility,
                            baseLoadAdditionalLoadCurveVisibility,
                            overloadAdditionalLoadCurveVisibility,
                            overLoadCurveVisibility,
                            peakElectricalBrakingPointVisibility);

            yMax = GetYMax(continuousCurve, loadEnvelopeCurve, baseLoadCurve, 
                           maxTorqueCurve, maxTorqueCurveWithStf,
                           voltageLimitCurve, voltageLimitCurveWithStf, 
                           thermalLoadPoint, peakLoadPoint, 
                           baseLoadAdditionalLoadCurve, 
                           overloadAdditionalLoadCurve, 
                           overLoadCurve, 
                           peakElectricalBrakingPoint,
                           curveVisibility,
                            baseLoadCurveVisibility,
                            loadEnvelopeCurveVisibility,
                            maxTorqueCurveVisibilty,
                            maxTorqueCurveWithStfVisibilty,
                            voltageLimitVisibility,
                            voltageLimitCurveWithStfVisibility,
                            thermalLoadPointVisibility,
                            peakLoadPointVisibility,
                            baseLoadAdditionalLoadCurveVisibility,
                            overloadAdditionalLoadCurveVisibility,
                            overLoadCurveVisibility,
                            peakElectricalBrakingPointVisibility);
        }

        /// <summary>
        /// Get the visibility of a curve inside the chart
        /// </summary>
        /// <param name="curveList">the list of curves</param>
        /// <param name="seriesId">the specified series</param>
        /// <returns></returns>
        public static bool GetCurveVisibility(List<PointSeries> curveList, string seriesId)
        {
            // A curve counts as visible when there is no list or it is not in the list. On a first
            // draw, every curve therefore contributes to the axis range.
            return curveList?.Find(series => series.Id == seriesId)?.IsVisible ?? true;
        }

        /// <summary>
        /// Get max y by the specified data
        /// </summary>
        /// <param name="continuousCurve">continious curve</param>
        /// <param name="loadEnvelopeCurve">loadenvelope curve</param>
        /// <param name="baseLoadCurve">baseload curve</param>
        /// <param name="maxTorqueCurve">maximum torque</param>
        /// <param name="maxTorqueCurveWithStf"></param>
        /// <param name="voltageLimitCurve">voltage limit curve</param>
        /// <param name="voltageLimitCurveWithStf"></param>
        /// <param name="thermalLoadPoint"></param>
        /// <param name="peakLoadPoint"></param>
        /// <param name="baseLoadAdditionalLoadCurve"></param>
        /// <param name="overloadAdditionalLoadCurve"></param>
        /// <param name="overLoadCurve"></param>
        /// <param name="peakElectricalBrakingPoint"></param>
        /// <param name="continuousCurveVisible"></param>
        /// <param name="loadEnvelopeCurveVisible"></param>
        /// <param name="baseLoadCurveVisible"></param>
        /// <param name="maxTorqueCurveVisible"></param>
        /// <param name="maxTorqueCurveWithStfVisible"></param>
        /// <param name="voltageLimitCurveVisible"></param>
        /// <param name="voltageLimitCurveWithStfVisible"></param>
        /// <param name="thermalLoadPointVisible"></param>
        /// <param name="peakLoadPointVisible"></param>
        /// <param name="baseLoadAdditionalLoadCurveVisible"></param>
        /// <param name="overloadAdditionalLoadCurveVisible"></param>
        /// <param name="overLoadCurveVisible"></param>
        /// <param name="peakElectricalBrakingPointVisible"></param>
        /// <returns>the maximum torque</returns>
        private double GetYMax(ICurve2DAccessor continuousCurve, List<CurvePoint2D> loadEnvelopeCurve, 
                               List<CurvePoint2D> baseLoadCurve, ICurve2DAccessor maxTorqueCurve,
                               ICurve2DAccessor maxTorqueCurveWithStf, ICurve2DAccessor voltageLimitCurve, ICurve2DAccessor voltageLimitCurveWithStf,
                               CurvePoint2D thermalLoadPoint, CurvePoint2D peakLoadPoint, 
                               List<CurvePoint2D> baseLoadAdditionalLoadCurve,
                               List<CurvePoint2D> overloadAdditionalLoadCurve,
                               List<CurvePoint2D> overLoadCurve,
                               CurvePoint2D peakElectricalBrakingPoint,
                               bool continuousCurveVisible,
                               bool loadEnvelopeCurveVisible,
                               bool baseLoadCurveVisible,
                               bool maxTorqueCurveVisible,
                               bool maxTorqueCurveWithStfVisible,
                               bool voltageLimitCurveVisible,
                               bool voltageLimitCurveWithStfVisible,
                               bool thermalLoadPointVisible,
                               bool peakLoadPointVisible,
                               bool baseLoadAdditionalLoadCurveVisible,
                               bool overloadAdditionalLoadCurveVisible,
                               bool overLoadCurveVisible,
                               bool peakElectricalBrakingPointVisible
            )
        {
            // double.MinValue marks a missing, empty or hidden source, so it can never win the
            // maximum below.
            var continuousCurveMaxY = GetYMaxFromCurve(continuousCurve);
            var loadEnvelopeCurveMaxY = GetYMaxFromCurve(loadEnvelopeCurve);
            var baseLoadCurveMaxY = GetYMaxFromCurve(baseLoadCurve);
            var maxTorqueCurveMaxY = GetYMaxFromCurve(maxTorqueCurve);
            var maxTorqueCurveWithStfMaxY = GetYMaxFromCurve(maxTorqueCurveWithStf);
            var voltageLimitCurveMaxY = GetYMaxFromCurve(voltageLimitCurve);
            var voltageLimitCurveWithStfMaxY = GetYMaxFromCurve(voltageLimitCurveWithStf);
            var thermalLoadPointMaxY = thermalLoadPoint?.Y ?? double.MinValue;
            var peakLoadPointMaxY = peakLoadPoint?.Y ?? double.MinValue;
            var baseLoadAdditionalLoadCurveMaxY = GetYMaxFromCurve(baseLoadAdditionalLoadCurve);
            var overloadAdditionalLoadCurveMaxY = GetYMaxFromCurve(overloadAdditionalLoadCurve);
            // This follows the same rule as GetYMaxFromCurve. A null or empty list yields
            // double.MinValue, so Max is never called on an empty sequence, which would throw.
            var overLoadCurveMaxY = overLoadCurve?.Count == 0 ? double.MinValue : overLoadCurve?.Max(p => p.Y) ?? double.MinValue;
            var peakElectricalBrakingPointMaxY = peakElectricalBrakingPoint?.Y ?? double.MinValue;
            
            // The trailing 0 keeps the result at or above zero. If every source is hidden or empty
            // the maximum is 0. For example, an Mmax curve peaking at 12.5 and a visible peak load
            // point at 15 give yMax 15.
            return new[] 
            {
                continuousCurveVisible ? continuousCurveMaxY : double.MinValue,
                loadEnvelopeCurveVisible ? loadEnvelopeCurveMaxY : double.MinValue,
                baseLoadCurveVisible ? baseLoadCurveMaxY : double.MinValue,
                maxTorqueCurveVisible ? maxTorqueCurveMaxY : double.MinValue, 
                maxTorqueCurveWithStfVisible ? maxTorqueCurveWithStfMaxY : double.MinValue, 
                voltageLimitCurveVisible ? voltageLimitCurveMaxY : double.MinValue, 
                voltageLimitCurveWithStfVisible ? voltageLimitCurveWithStfMaxY : double.MinValue, 
                thermalLoadPointVisible ? thermalLoadPointMaxY : double.MinValue,
                peakLoadPointVisible ? peakLoadPointMaxY : double.MinValue,
                baseLoadAdditionalLoadCurveVisible ? baseLoadAdditionalLoadCurveMaxY : double.MinValue, 
                overloadAdditionalLoadCurveVisible ? overloadAdditionalLoadCurveMaxY : double.MinValue,
                overLoadCurveVisible ? overLoadCurveMaxY : double.MinValue,
                peakElectricalBrakingPointVisible ? peakElectricalBrakingPointMaxY : double.MinValue,
                0
            }.Max();
        }
        
        /// <summary>
        /// Get Y Max from a given Load envelope Curve
        /// </summary>
        /// <param name="loadEnvelopeCurve"></param>
        /// <returns>maximum torque from the Load envelope</returns>
        public static double GetYMaxFromCurve(List<CurvePoint2D> loadEnvelopeCurve)
        {
            // An empty list returns the sentinel, because Max would throw on it. For a null list
            // the null-conditional makes the count test false and the Max call null, so the
            // fallback also returns double.MinValue.
            return loadEnvelopeCurve?.Count == 0 ? double.MinValue : loadEnvelopeCurve?.Max(p => p.Y) ?? double.MinValue;
        }

        /// <summary>
        /// Gets the maximum torque from a given continuous curve
        /// </summary>
        /// <param name="continuousCurve"></param>
        /// <returns>the maximum torque</returns>
        public static double GetYMaxFromCurve(ICurve2DAccessor continuousCurve)
        {
            // This applies the same sentinel rule to curve accessors. A null accessor or one with
            // zero points gives double.MinValue.
            return continuousCurve?.GetPointCount() == 0 ? double.MinValue : continuousCurve?.GetMaxY() ?? double.MinValue;
        }

        /// <summary>
        /// Get the maximum speed of all given curves
        /// </summary>
        /// <param name="continuousCurve"></param>
        /// <param name="loadEnvelopeCurve"></param>
        /// <param name="baseLoadCurve"></param>
        /// <param name="maxTorqueCurve"></param>
        /// <param name="maxTorqueCurveWithStf"></param>
        /// <param name="voltageLimitCurve"></param>
        /// <param name="voltageLimitCurveWithStf"></param>
        /// <param name="thermalLoadPoint"></param>
        /// <param name="peakLoadPoint"></param>
        /// <param name="baseLoadAdditionalLoadCurve"></param>
        /// <param name="overloadAdditionalLoadCurve"></param>
        /// <param name="overLoadCurve"></param>
        /// <param name="peakElectricalBrakingPoint"></param>
        /// <param name="continuousCurveVisible"></param>
        /// <param name="loadEnvelopeCurveVisible"></param>
        /// <param name="baseLoadCurveVisible"></param>
        /// <param name="maxTorqueCurveVisible"></param>
        /// <param name="maxTorqueCurveWithStfVisible"></param>
        /// <param name="voltageLimitCurveVisible"></param>
        /// <param name="voltageLimitCurveWithStfVisible"></param>
        /// <param name="thermalLoadPointVisible"></param>
        /// <param name="peakLoadPointVisible"></param>
        /// <param name="baseLoadAdditionalLoadCurveVisible"></param>
        /// <param name="overloadAdditionalLoadCurveVisible"></param>
        /// <param name="overLoadCurveVisible"></param>
        /// <param name="peakElectricalBrakingPointVisible"></param>
        /// <returns></returns>
        private double GetXMax(ICurve2DAccessor continuousCurve, List<CurvePoint2D> loadEnvelopeCurve,
                               List<CurvePoint2D> baseLoadCurve, ICurve2DAccessor maxTorqueCurve,
                               ICurve2DAccessor maxTorqueCurveWithStf,
                               ICurve2DAccessor voltageLimitCurve, ICurve2DAccessor voltageLimitCurveWithStf,
                               CurvePoint2D thermalLoadPoint, CurvePoint2D peakLoadPoint, 
                               List<CurvePoint2D> baseLoadAdditionalLoadCurve,
                               List<CurvePoint2D> overloadAdditionalLoadCurve,
                               List<CurvePoint2D> overLoadCurve,
                               CurvePoint2D peakElectricalBrakingPoint,
                               bool continuousCurveVisible,
                               bool loadEnvelopeCurveVisible,
                               bool baseLoadCurveVisible,
                               bool maxTorqueCurveVisible,
                               bool maxTorqueCurveWithStfVisible,
                               bool voltageLimitCurveVisible,
                               bool voltageLimitCurveWithStfVisible,
                               bool thermalLoadPointVisible,
                               bool peakLoadPointVisible,
                               bool baseLoadAdditionalLoadCurveVisible,
                               bool overloadAdditionalLoadCurveVisible,
                               bool overLoadCurveVisible,
                               bool peakElectricalBrakingPointVisible)
        {
            var continuousCurveMaxX = GetXMaxFromCurve(continuousCurve);
            var loadEnvelopeCurveMaxX = GetXMaxFromCurve(loadEnvelopeCurve);
            var baseLoadCurveMaxX = GetXMaxFromCurve(baseLoadCurve);
            var maxTorqueCurveMaxX = GetXMaxFromCurve(maxTorqueCurve);
            var maxTorqueCurveWithStfMaxX = GetXMaxFromCurve(maxTorqueCurveWithStf);
            var voltageLimitCurveMaxX = GetXMaxFromCurve(voltageLimitCurve);
            var voltageLimitCurveWithStfMaxX = GetXMaxFromCurve(voltageLimitCurveWithStf);
            var thermalLoadPointMaxX = thermalLoadPoint?.X ?? double.MinValue;
            var peakLoadPointMaxX = peakLoadPoint?.X ?? double.MinValue;
            var baseLoadAdditionalLoadCurveMaxX = GetXMaxFromCurve(baseLoadAdditionalLoadCurve);
            var overloadAdditionalLoadCurveMaxX = GetXMaxFromCurve(overloadAdditionalLoadCurve);
            var overLoadCurveMaxX = GetXMaxFromCurve(overLoadCurve);
            var peakElectricalBrakingPointMaxX = peakElectricalBrakingPoint?.X ?? double.MinValue;
            
            // The trailing 0 keeps xMax at zero or above. For example, a continuous curve up to
            // 6000 and a hidden voltage limit up to 7000 give xMax 6000.
            return new[]
            {
                continuousCurveVisible ? continuousCurveMaxX : double.MinValue,
                loadEnvelopeCurveVisible ? loadEnvelopeCurveMaxX : double.MinValue,
                baseLoadCurveVisible ? baseLoadCurveMaxX : double.MinValue,
                maxTorqueCurveVisible ? maxTorqueCurveMaxX : double.MinValue, 
                maxTorqueCurveWithStfVisible ? maxTorqueCurveWithStfMaxX : double.MinValue, 
                voltageLimitCurveVisible ? voltageLimitCurveMaxX : double.MinValue, 
                voltageLimitCurveWithStfVisible ? voltageLimitCurveWithStfMaxX : double.MinValue, 
                thermalLoadPointVisible ? thermalLoadPointMaxX : double.MinValue,
                peakLoadPointVisible ? peakLoadPointMaxX : double.MinValue,
                baseLoadAdditionalLoadCurveVisible ? baseLoadAdditionalLoadCurveMaxX : double.MinValue, 
                overloadAdditionalLoadCurveVisible ? overloadAdditionalLoadCurveMaxX : double.MinValue,
                overLoadCurveVisible ? overLoadCurveMaxX : double.MinValue,
                peakElectricalBrakingPointVisible ? peakElectricalBrakingPointMaxX : double.MinValue,
                0
            }.Max();
        }

        /// <summary>
        /// Gets the maximum speed of the given curves
        /// </summary>
        /// <param name="curve">curve</param>
        /// <returns>The maximum speed</returns>
        public static double GetXMaxFromCurve(List<CurvePoint2D> curve)
        {
            // An empty or null list gives double.MinValue, which keeps Max away from an empty
            // sequence.
            return curve?.Count == 0 ? double.MinValue : curve?.Max(p => p.X) ?? double.MinValue;
        }

        /// <summary>
        /// Gets the maximum speed of the given curve
        /// </summary>
        /// <param name="curve">curve</param>
        /// <returns>The maximum speed</returns>
        public static double GetXMaxFromCurve(ICurve2DAccessor curve)
        {
            // An accessor with no points, or no accessor at all, gives the sentinel.
            return curve?.GetPointCount() == 0 ? double.MinValue : curve?.GetMaxX() ?? double.MinValue;
        }

        /// <summary>
        /// Creates the different curve types.
        /// </summary>
        /// <param name="detailsInformation">The application result.</param>
        /// <param name="oldCurves">The old curve.</param>
        /// <param name="boundaries"></param>
        /// <returns>
        /// A list of pointseries to be drawn.
        /// </returns>
        public List<PointSeries> CreateSeries(GetLinearMotorDetailsResult detailsInformation, List<PointSeries> oldCurves,
                                              double[] boundaries = null)
        {
            // A null result yields an empty list rather than null.
            if (detailsInformation == null)
            {
                return new List<PointSeries>();
            }

            var curveInfos = GetCurveInfo(detailsInformation);
            double? limitSpeed = null;
            double? limitTorque = null;
            
            var wasLinearMotor = IsLinearMotor;
            // GetCurveInfo above has already captured the flag as it stood on entry. The override
            // here covers only the series creation, where the linear flag picks the load-curve id
            // and the Fmax curve ids.
            IsLinearMotor = true;
            var list = CreatePointSeriesWithLimits(oldCurves, boundaries, curveInfos, limitSpeed, limitTorque);
            // The caller's flag is restored so one call for a linear motor does not turn later
            // rotary charts from this instance into force charts.
            IsLinearMotor = wasLinearMotor;

            return list;
        }
        
        /// <summary>
        /// Creates the different curve types.
        /// </summary>
        /// <param name="detailsInformation">The application result.</param>
        /// <param name="oldCurves">The old curve.</param>
        /// <param name="boundaries"></param>
        /// <returns>
        /// A list of pointseries to be drawn.
        /// </returns>
        public List<PointSeries> CreateSeries(GetMotorDetailsResult detailsInformation, List<PointSeries> oldCurves,
                                              double[] boundaries = null)
        {
            if (detailsInformation == null)
            {
                return new List<PointSeries>();
            }

            var curveInfos = GetCurveInfo(detailsInformation);
            // Limits come from the dimensioning options, and either one may be missing on its own.
            var limitSpeed = detailsInformation.CompleteDimensioningData?.MaxSpeedFromOptions?.Value;
            var limitTorque = detailsInformation.CompleteDimensioningData?.MaxTorqueFromOptions?.Value;
            return CreatePointSeriesWithLimits(oldCurves, boundaries, curveInfos, limitSpeed, limitTorque);
        }

        /// <summary>
        /// Creates the different curve types.
        /// </summary>
        /// <param name="detailsInformation">The application result.</param>
        /// <param name="oldCurves">The old curve.</param>
        /// <param name="boundaries">The boundaries.</param>
        /// <returns>
        /// A list of pointseries to be drawn.
        /// </returns>
        public List<PointSeries> CreateSeries<T>(T detailsInformation, List<PointSeries> oldCurves,
                                                 double[] boundaries = null)
        {
            // This uses the same dispatch order as CreateMotorChart. An unknown type returns null,
            // while a typed overload given null returns an empty list.
            switch (detailsInformation)
            {
                case GetLinearMotorDetailsResult motor:
                    return CreateSeries(motor, oldCurves, boundaries);
                case GetMotorDetailsResult motor1:
                    return CreateSeries(motor1, oldCurves, boundaries);
                case GetGearedMotorDetailsResult motor1:
                    return CreateSeries(motor1, oldCurves, boundaries);
                case GetDriveSystemDetailsResult motor1:
                    return CreateSeries(motor1, oldCurves, boundaries);
                case GetAdapterGearedMotorDetailsResult motor1:
                    return CreateSeries(motor1, oldCurves, boundaries);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates the different curve types.
        /// </summary>
        /// <param name="detailsInformation">The application result.</param>
        /// <param name="oldCurves">The old curve.</param>
        /// <param name="boundaries">The boundaries.</param>
        /// <returns>
        /// A list of pointseries to be drawn.
        /// </returns>
        public List<PointSeries> CreateSeries(GetGearedMotorDetailsResult detailsInformation, List<PointSeries> oldCurves,
                                              double[] boundaries = null)
        {
            if (detailsInformation == null)
            {
                return new List<PointSeries>();
            }

            var curveInfos = GetCurveInfo(detailsInformation);
            var limitSpeed = detailsInformation.GearedMotorData?.MotorCompleteDimensioningData?.MaxSpeedFromOptions?.Value;
            var limitTorque = detailsInformation.GearedMotorData?.MotorCompleteDimensioningData?.MaxTorqueFromOptions?.Value;
            return CreatePointSeriesWithLimits(oldCurves, boundaries, curveInfos, limitSpeed, limitTorque);
        }

        /// <summary>
        /// Creates the different curve types.
        /// </summary>
        /// <param name="detailsInformation">The application result.</param>
        /// <param name="oldCurves">The old curve.</param>
        /// <param name="boundaries">The boundaries.</param>
        /// <returns>
        /// A list of pointseries to be drawn.
        /// </returns>
        public List<PointSeries> CreateSeries(GetDriveSystemDetailsResult detailsInformation, List<PointSeries> oldCurves,
                                              double[] boundaries = null)
        {
            if (detailsInformation == null)
            {
                return new List<PointSeries>();
            }

            var curveInfos = GetCurveInfo(detailsInformation);
            var limitSpeed = detailsInformation.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.MaxSpeedFromOptions?.Value;
            var limitTorque = detailsInformation.GearedMotorOrDriveSystemData?.MotorCompleteDimensioningData?.MaxTorqueFromOptions?.Value;
            return CreatePointSeriesWithLimits(oldCurves, boundaries, curveInfos, limitSpeed, limitTorque);
        }

        /// <summary>
        /// Creates the different curve types.
        /// </summary>
        /// <param name="detailsInformation">The application result.</param>
        /// <param name="oldCurves">The old curve.</param>
        /// <param name="boundaries">The boundaries.</param>
        /// <returns>
        /// A list of pointseries to be drawn.
        /// </returns>
        public List<PointSeries> CreateSeries(GetAdapterGearedMotorDetailsResult detailsInformation, List<PointSeries> oldCurves, double[] boundaries = null)
        {
            if (detailsInformation == null)
            {
                return new List<PointSeries>();
            }

            var curveInfos = GetCurveInfo(detailsInformation);
            var limitSpeed = detailsInformation.GearedMotorData?.MotorCompleteDimensioningData?.MaxSpeedFromOptions?.Value;
            var limitTorque = detailsInformation.GearedMotorData?.MotorCompleteDimensioningData?.MaxTorqueFromOptions?.Value;
            return CreatePointSeriesWithLimits(oldCurves, boundaries, curveInfos, limitSpeed, limitTorque);
        }

        /// <summary>
        /// Creates the different curve types.
        /// </summary>
        /// <param name="curveInfos">The curve infos.</param>
        /// <param name="oldCurves">The old drawn curves</param>
        /// <returns>
        /// A list of pointseries to be drawn.
        /// </returns>
        private List<PointSeries> CreateSeries(CurveInfos curveInfos, List<PointSeries> oldCurves)
        {
            var list = new List<PointSeries>();

            if (curveInfos == null)
            {
                return list;
            }

            var ratedLoad = curveInfos.LoadCharacteristics;
            var continuousCurve = curveInfos.ContinousCurve;
            var alternativeContinousCurve = curveInfos.AlternativeContinousCurve;
            var maxCurveIntegrated = curveInfos.ContinuousCurveIntegrated;
            var loadEnvelopeCurve = curveInfos.LoadEnvelopeCurve;
            var baseloadCurve = ratedLoad?.RelevantBaseloadCurvePoints;
            var maxTorqueCurve = curveInfos.MaxTorqueCurve;
            var maxTorqueCurveWithStf = curveInfos.MaxTorqueCurveWithStf;
            var integratedMotorCurve = curveInfos.MaxCurveIntegrated;
            var voltageLimitCurve = curveInfos.VoltageLimitCurve;
            var voltageLimitCurveWithStf = curveInfos.VoltageLimitCurveWithStf;
            var thermalLoadPoint = curveInfos.ThermalLoadPoint;
            var peakLoadPoint = curveInfos.PeakLoadPoint;
            var baseLoadAdditionalLoadCurve = ratedLoad?.AdditionalBaseloadPoints;
            var overloadAdditionalLoadCurve = ratedLoad?.AdditionalOverloadPoints;
            var overLoadCurve = curveInfos.LoadCharacteristics?.RelevantOverloadCurvePoints;
            var peakElectricalBrakingPoint = curveInfos.PeakElectricalBrakingPoint;
            
            // insert overloadpoints if possible and with old and new values
            InsertPointSeries(list, overloadAdditionalLoadCurve, oldCurves, "ID_Curve_OverloadPoints", "OverLoadPoint", "Y0");

            // insert overload if possible
            if (overLoadCurve != null && overLoadCurve.Count == 1)
            {
                InsertSinglePoint(list, overLoadCurve.First(), oldCurves, "ID_Curve_OverLoad", "OverLoadPointSingleCurvePoint");
            }
            else
            {
                InsertPointSeries(list, overLoadCurve, oldCurves, "ID_Curve_OverLoad", "OverLoad", "Y0");
            }

            // insert baseloadadditinal points if possible and with old and new values
            InsertPointSeries(list, baseLoadAdditionalLoadCurve, oldCurves, "ID_Curve_BaseLoadPoints", "BaseLoadPoint", "Y0");

            // check if baseloadcurve exists and if it is only one point, else its a line
            InsertBaseLoadCurve(list, baseloadCurve, ratedLoad?.IsSimpleSelection, oldCurves);

            // insert loadcurves
            InsertPointSeries(list, (IReadOnlyList<CurvePoint2D>)loadEnvelopeCurve, oldCurves, IsLinearMotor ? "ID_LoadCurveLinearMotor" : "ID_LoadCurve", "LoadEnvelope", "Y0");

            // insert peakloadpoint if possible and with old and new values
            InsertSinglePoint(list, peakLoadPoint, oldCurves, "ID_PeakLoadPoint", "PeakLoadPoint");

            // insert thermalloadpoint if possible and with old and new values
            InsertSinglePoint(list, thermalLoadPoint, oldCurves, "ID_ThermalLoadPoint", "ThermalLoadPoint");

            // insert voltagelimit if possible and with old and new values
            InsertPointSeries(list, voltageLimitCurve, oldCurves, "ID_VoltageLimitCurve", "VoltageLimit");

            // insert voltagelimitWithStf if possible and with old and new values
            InsertPointSeries(list, voltageLimitCurveWithStf, oldCurves, "ID_VoltageLimitCurveWithStf", "VoltageLimitWithStf");

            // insert maxworkload curves
            var (maxCurveWorkLoad, maxCurveWorkLoadWithStf) = GetMaxCurveIds(integratedMotorCurve);
            InsertPointSeries(list, maxTorqueCurve, oldCurves, maxCurveWorkLoad, "MaxWorkLoad");
            InsertPointSeries(list, maxTorqueCurveWithStf, oldCurves, maxCurveWorkLoadWithStf, "MaxWorkLoadWithStf");
            InsertPointSeries(list, integratedMotorCurve, oldCurves, "Sizer_ID_MmaxCurve_Integrated", "SeriesKind_MaxWorkloadIntegrated");

            // insert s1 curve
            var (curveIdentifier,continuousCurveIdentifierForOptimization) = GetS1CurveIds(curveInfos.Is4CraneMotor, maxCurveIntegrated, curveInfos.OptimizedFor);
            InsertPointSeries(list, continuousCurve, oldCurves, curveIdentifier, "ContinuousCurve");
            InsertPointSeries(list, alternativeContinousCurve, oldCurves, continuousCurveIdentifierForOptimization, "AlternativeContinuousCurve");
            // The integrated curves are always given the fixed "_Integrated" ids, and the motor
            // and geared motor charts filter them out by those ids.
            InsertPointSeries(list, maxCurveIntegrated, oldCurves, "Sizer_ID_S1Curve_Integrated", "SeriesKind_ContinuousCurveIntegrated");
            
            // insert peak electrical braking point
            InsertSinglePoint(list, peakElectricalBrakingPoint, oldCurves, "ID_PeakElectricalBrakingPoint", "ElectricalBrake");
            
            return list;
        }

        /// <summary>
        /// Get pointseries ids of max curve workload curve
        /// </summary>
        /// <param name="integratedMotorCurve"></param>
        /// <returns></returns>
        private (string normalCurveId, string witStfCurveId) GetMaxCurveIds(ICurve2DAccessor integratedMotorCurve)
        {
            if (IsLinearMotor)
            {
                return ("ID_FmaxCurve", "ID_FmaxCurveWithStf");
            }
            // Linear motors take precedence, so they never get system ids even if an integrated
            // curve were passed in.
            return integratedMotorCurve != null ? ("Sizer_ID_MmaxCurve_System", "Sizer_ID_MmaxCurveWithStf_System") : ("ID_MmaxCurve", "ID_MmaxCurveWithStf");
        }

        /// <summary>
        /// Get point series ids for s1 curve
        /// </summary>
        /// <param name="isForCraneMotor"></param>
        /// <param name="integratedMotorCurve"></param>
        /// <param name="optimizedFor"></param>
        /// <returns></returns>
        private static (string curveIdentifier, string continuousCurveIdentifierForOptimization) GetS1CurveIds(bool isForCraneMotor, ICurve2DAccessor integratedMotorCurve, OptimizedFor? optimizedFor)
        {
            var curveIdentifier = "ID_S1Curve";
            var s1CurveOptimizedForEnergyEfficiency = "ID_S1CurveOptimizedForEnergyEfficiency";
            var s1CurveOptimizedForPerformance = "ID_S1CurveOptimizedForPerformance";

            if (isForCraneMotor)
            {
                curveIdentifier = "ID_S9Curve";
                s1CurveOptimizedForEnergyEfficiency = "ID_S9CurveOptimizedForEnergyEfficiency";
                s1CurveOptimizedForPerformance = "ID_S9CurveOptimizedForPerformance";
            }

            // Integration overrides the crane ids, so an integrated crane motor gets system S1
            // ids, not S9 ones.
            if (integratedMotorCurve != null)
            {
                curveIdentifier = "Sizer_ID_S1Curve_System";
                s1CurveOptimizedForEnergyEfficiency = "Sizer_ID_S1CurveOptimizedForEnergyEfficiency_System";
                s1CurveOptimizedForPerformance = "Sizer_ID_S1CurveOptimizedForPerformance_System";
            }

            // With no optimization set, no alternative id is assigned and the main id stays plain
            // S1, S9 or system S1.
            var continuousCurveIdentifierForOptimization = string.Empty;

            // When optimized for energy efficiency, the main curve gets the efficiency id and the
            // alternative curve is labelled as the performance curve. The Performance branch
            // mirrors this.
            if (optimizedFor != null && optimizedFor == OptimizedFor.EnergyEfficiency)
            {
                curveIdentifier = s1CurveOptimizedForEnergyEfficiency;
                continuousCurveIdentifierForOptimization = s1CurveOptimizedForPerformance;
            }

            if (optimizedFor != null && optimizedFor == OptimizedFor.Performance)
            {
                curveIdentifier = s1CurveOptimizedForPerformance;
                continuousCurveIdentifierForOptimization = s1CurveOptimizedForEnergyEfficiency;
            }

            return (curveIdentifier, continuousCurveIdentifierForOptimization);
        }
        
        /// <summary>
        /// Create point series with limits
        /// </summary>
        /// <param name="oldCurves"></param>
        /// <param name="boundaries"></param>
        /// <param name="curveInfos"></param>
        /// <param name="limitSpeed"></param>
        /// <param name="limitTorque"></param>
        /// <returns></returns>
        private List<PointSeries> CreatePointSeriesWithLimits(List<PointSeries> oldCurves, double[] boundaries, CurveInfos curveInfos, double? limitSpeed, double? limitTorque)
        {
            double xMin;
            double xMax;
            double yMin;
            double yMax;
            
            // Supplied boundaries must be in the order xMin, xMax, yMin, yMax and hold at least
            // four values, otherwise indexing throws. Without them, the boundaries are computed
            // from the data, and the visibility of the old curves is taken into account.
            if (boundaries == null)
            {
                GetChartBoundaries(curveInfos, oldCurves, out xMin, out xMax, out yMin, out yMax);
            }
            else
            {
                xMin = boundaries[0];
                xMax = boundaries[1];
                yMin = boundaries[2];
                yMax = boundaries[3];
            }

            var chartCreatorPointSeriesCollection = CreateSeries(curveInfos, oldCurves);

            // add speed and torque limit
            var speedLimitList = new List<CurvePoint2D>();
            var torqueLimitList = new List<CurvePoint2D>();
            // Both limit lists stay empty when the option limits are null. The linear overload
            // always passes null, so linear charts never get limit lines.
            if (limitSpeed != null)
            {
                // The speed limit is a vertical line that spans the full y range. For example, a
                // limit of 3000 with y from 0 to 40 gives (3000, 0) and (3000, 40).
                speedLimitList.Add(new CurvePoint2D((double)limitSpeed, yMin));
                speedLimitList.Add(new CurvePoint2D((double)limitSpeed, yMax));
            }

            if (limitTorque != null)
            {
                // The torque (or force) limit is a horizontal line that spans the full x range.
                // For example, a limit of 25 with x from 0 to 6000 gives (0, 25) and (6000, 25).
                torqueLimitList.Add(new CurvePoint2D(xMin, (double)limitTorque));
                torqueLimitList.Add(new CurvePoint2D(xMax, (double)limitTorque));
            }

            InsertPointSeries(chartCreatorPointSeriesCollection, speedLimitList, oldCurves, "ID_RotationSpeedLimit", "LimitCurve", "Y0");
            InsertPointSeries(chartCreatorPointSeriesCollection, torqueLimitList, oldCurves, "ID_TorqueLimit", "LimitCurve", "Y0");
            
            // The separator line for VPM at the adjusted rated speed
            var vpmList = new List<CurvePoint2D>();
            // A null value means no separator points are added, and the insert call below still
            // runs with the empty list.
            if (curveInfos.RatedSpeedAdjusted != null)
            {
                // The separator starts a tenth of yMax below zero, so it reaches below the x axis.
                // For example, yMax 40 gives a line from -4 to 40 at the adjusted rated speed.
                vpmList.Add(new CurvePoint2D((double)curveInfos.RatedSpeedAdjusted, -yMax/10));
                vpmList.Add(new CurvePoint2D((double)curveInfos.RatedSpeedAdjusted, yMax));
            }
            // This separator reuses the "ID_VoltageLimitCurve" id. The two do not clash in the
            // overloads that set RatedSpeedAdjusted, because they set it only when
            // IsSpeedLimitedDueToVectorControl is true, and in that case they drop the voltage
            // limit curve.
            InsertPointSeries(chartCreatorPointSeriesCollection, vpmList, oldCurves, "ID_VoltageLimitCurve", "VoltageLimitSeparator", "Y0");
            
            // The separator line for VPM across max allowed speed without vpm
            var maxSpeedWithoutVpmList = new List<CurvePoint2D>();
            if (curveInfos.MaxSpeedWithoutVpm != null)
            {
                // This uses the same layout as the rated speed separator. For example, a max speed
                // of 4500 with yMax 40 gives the points (4500, -4) and (4500, 40).
                maxSpeedWithoutVpmList.Add(new CurvePoint2D((double)curveInfos.MaxSpeedWithoutVpm, -yMax/10));
                maxSpeedWithoutVpmList.Add(new CurvePoint2D((double)curveInfos.MaxSpeedWithoutVpm, yMax));
            }
            InsertPointSeries(chartCreatorPointSeriesCollection, maxSpeedWithoutVpmList, oldCurves, "ID_MaxSpeedWithoutVPM", "MaxSpeedWithoutVpm", "Y0");
            
            return chartCreatorPointSeriesCollection;
        }

        /// <summary>
        /// Inserts the base load curve. 
        /// A line curve becomes the id 'ID_Curve_BaseLoad'
        /// A simple point becomes the id 'ID_Curve_BaseLoad' with a single point kind.
        /// In case of a simple select flow the curve is always shown as points.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="baseLoadCurvePoints">The baseloadcurve points.</param>
        /// <param name="isSimpleSelection">Indicates whether this is a simple selection with single drive systems and adapters.</param>
        /// <param name="oldCurves">The old curves.</param>
        private void InsertBaseLoadCurve(List<PointSeries> list, IReadOnlyList<CurvePoint2D> baseLoadCurvePoints, bool? isSimpleSelection, List<PointSeries> oldCurves)
        {
            // A null or empty base load adds nothing.
            if (baseLoadCurvePoints == null || baseLoadCurvePoints.Count <= 0)
            {
                return;
            }

            // A single point is drawn as a marker of its own kind, even for simple selections.
            if (baseLoadCurvePoints != null && baseLoadCurvePoints.Count == 1)
            {
                InsertSinglePoint(list, baseLoadCurvePoints.First(), oldCurves, "ID_Curve_BaseLoad", "BaseLoadPointSingleCurvePoint");
                return;
            }

            // For a simple selection, several base load points are always drawn as separate points
            // and never joined into a line.
            if (isSimpleSelection == true)
            {
                // Force usage of points series ID to ensure it's always rendered as points
                InsertPointSeries(list, baseLoadCurvePoints, oldCurves, "ID_Curve_BaseLoadPoints", "BaseLoadPoint", "Y0");
                return;
            }

            // Generic case for baseload curves, which can be a line or points, depending of how adjustment is calculated
            InsertPointSeries(list, baseLoadCurvePoints, oldCurves, "ID_Curve_BaseLoad", "BaseLoad", "Y0");
        }

        /// <summary>
        /// Insert a single point
        /// </summary>
        /// <param name="list"></param>
        /// <param name="point"></param>
        /// <param name="oldCurves"></param>
        /// <param name="pointSeriesId"></param>
        /// <param name="seriesKind"></param>
        private void InsertSinglePoint(List<PointSeries> list, CurvePoint2D point, List<PointSeries> oldCurves, 
                                       string pointSeriesId, string seriesKind)
        {
            // A null point adds nothing, so load points that are missing are simply left out.
            if (point != null)
            {
                InsertPointSeries(list, new List<CurvePoint2D> { point }, oldCurves, pointSeriesId, seriesKind, "Y0");
            }
        }

        /// <summary>
        /// Creates the point series of a curve
        /// </summary>
        /// <param name="list">drawn curves</param>
        /// <param name="curve">the curve</param>
        /// <param name="oldCurves">to be drawn curves</param>
        /// <param name="pointSeriesId">the register id for the curve</param>
        /// <param name="seriesKind">the kind of curve</param>
        public static void InsertPointSeries(List<PointSeries> list, ICurve2DAccessor curve, List<PointSeries> oldCurves, string pointSeriesId, string seriesKind)
        {
            // This overload always places the curve on axis "Y0". Accessors with no points are
            // skipped before GetPoints is called.
            if (curve == null || curve.GetPointCount() <= 0)
            {
                return;
            }

            var curvePoints = curve.GetPoints();
            InsertPointSeries(list, curvePoints, oldCurves, pointSeriesId, seriesKind, "Y0");
        }

        /// <summary>
        /// Creates the point series of a curve
        /// </summary>
        /// <param name="list">drawn curves</param>
        /// <param name="curve">the curve</param>
        /// <param name="oldCurves">to be drawn curves</param>
        /// <param name="pointSeriesId">the register id for the curve</param>
        /// <param name="seriesKind">the kind of curve</param>
        /// <param name="associatedAxis"></param>
        /// <summary>
        /// Point lists of the detail results (load envelope, base and overload points) go the same way as the
        /// points of a curve accessor.
        /// </summary>
        public static void InsertPointSeries(List<PointSeries> list, IReadOnlyList<CurvePoint2D> points, List<PointSeries> oldCurves, string pointSeriesId, string seriesKind, string associatedAxis)
        {
            InsertPointSeries(list, points as List<CurvePoint2D> ?? points?.ToList(), oldCurves, pointSeriesId, seriesKind, associatedAxis);
        }

        public static void InsertPointSeries(List<PointSeries> list, ICurve2DAccessor curve, List<PointSeries> oldCurves, string pointSeriesId, string seriesKind, string associatedAxis)
        {
            // A null or empty accessor adds nothing, so callers do not need to check for that
            // themselves.
            if (curve == null || curve.GetPointCount() <= 0)
            {
                return;
            }

            var curvePoints = curve.GetPoints();
            InsertPointSeries(list, curvePoints, oldCurves, pointSeriesId, seriesKind, associatedAxis);
        }

        /// <summary>
        /// Creates the motor chart.
        /// </summary>
        /// <param name="data">Data to create the chart.</param>
        /// <returns>
        /// A <see cref="Chart" />.
        /// </returns>
        public Chart CreateMotorChart(object data)
        {
            if (data is GetMotorDetailsResult result)
            {
                // The object-based entry points always draw at a fixed size of 700 by 350. A
                // payload of any other type returns null.
                return CreateMotorChart(result, 700d, 350d);
            }

            return null;
        }

        /// <summary>
        /// Creates the geared motor chart.
        /// </summary>
        /// <param name="data">Data needed to create the chart.</param>
        /// <returns>A <see cref="Chart" />.</returns>
        public Chart CreateGearedMotorChart(object data)
        {
            if (data is GetGearedMotorDetailsResult result)
            {
                return CreateMotorChart(result, 700d, 350d);
            }

            return null;
        }

        /// <summary>
        /// Creates the drive system geared motor chart.
        /// </summary>
        /// <param name="data">Data needed to create the chart.</param>
        /// <returns>A <see cref="Chart" />.</returns>
        public Chart CreateDriveSystemGearedMotorChart(object data)
        {
            if (data is GetDriveSystemDetailsResult result)
            {
                return CreateMotorChart(result, 700d, 350d);
            }

            return null;
        }

        /// <summary>
        /// Creates the adapter geared motor chart.
        /// </summary>
        /// <param name="data">Data needed to create the chart.</param>
        /// <returns>A <see cref="Chart" />.</returns>
        public Chart CreateAdapterGearedMotorChart(object data)
        {
            if (data is GetAdapterGearedMotorDetailsResult result)
            {
                return CreateMotorChart(result, 700d, 350d);
            }

            return null;
        }

        /// <summary>
        /// Creates the linear motor chart.
        /// </summary>
        /// <param name="data">Data to create the chart.</param>
        /// <returns>
        /// A <see cref="Chart" />.
        /// </returns>
        public Chart CreateLinearMotorChart(object data)
        {
            if (data is GetLinearMotorDetailsResult result)
            {
                var motor = IsLinearMotor;
                // The flag is set here as well as inside CreateLinearMotorChart. Each pair saves
                // and restores its own copy, so the value on exit equals the value on entry.
                IsLinearMotor = true;
                var chart = CreateLinearMotorChart(result, 700d, 350d);
                IsLinearMotor = motor;
                return chart;
            }

            return null;
        }
        
        /// <summary>
        /// Checks if the ordernumber is of cranes motor
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <returns>A boolean indicating if it is a cranes motor</returns>
        public static bool IsOrderNumberOfCranesMotor(string orderNumber)
        {
            // Null or empty order numbers are never crane motors. Otherwise only the "1PC13"
            // prefix decides.
            return !string.IsNullOrEmpty(orderNumber) && orderNumber.StartsWith("1PC13");
        }
    }
}
