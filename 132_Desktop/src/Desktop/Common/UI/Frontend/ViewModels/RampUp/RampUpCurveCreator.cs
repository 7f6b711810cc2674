/*
 * Turns ramp-up calculation results into chart content for one fixed view context: it selects the
 * curves and limit curves to draw, builds the point series, and creates a chart with a bottom
 * legend and a single Y axis. The axis names and units come from the static mapping methods. Those
 * methods are public, so other views can label values the same way without building a chart.
 * CreateChart calls CreateSeries, and then CreateCompleteChart hands the series to the base
 * ChartCreator. The base class calls back into CreateAxisY and CreateDisplayDefinitions.
 * HandleErrorHints is separate and decides, from the error flags, whether curves are shown at all
 * and which hint text replaces them.
 */
using Cyravex.Base.Ui.Controls;
using Desktop.Common.UI.Frontend.ChartControl;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainModel.Commons.Curves;
using System.Windows.Media;
using System.Windows;
using Desktop.Common.UI.Controls.TranslatedText;
using Desktop.Common.UI.DataTypes;
using Shared.Common.Infrastructure.Globalization;
using System.Windows.Controls;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;

namespace Desktop.Common.UI.Frontend.ViewModels.RampUp;

public class RampUpCurveCreator : ChartCreator
{
    public RampUpViewModel.Context Context { get; }
    public RampUpCurves? RampUpCurves { get; }
    public RampUpLimits? RampUpLimits { get; }

    public override AxisLabel AxisXLabel { get; }

    /// <summary>
    /// The X axis label is built once here from the get-only Context, so one creator always labels
    /// its X axis the same way.
    /// </summary>
    public RampUpCurveCreator(RampUpViewModel.Context context, RampUpCurves? rampUpCurves, RampUpLimits? rampUpLimits)
    {
        Context = context;
        RampUpCurves = rampUpCurves;
        RampUpLimits = rampUpLimits;

        AxisXLabel = new AxisLabel()
        {
            LabelId = GetXAxisName(Context),
            AssociatedAxis = "X",
            UnitId = GetXAxisUnit(Context),
            Alignment = VerticalAlignment.Center
        };
    }

    /// <summary>
    /// Maps a context to a text id for the Y unit, and the Y axis takes that id from here. A
    /// context that isn't listed gets the literal "&lt;Unknown&gt;" as its id instead of an
    /// exception.
    /// </summary>
    public static string GetYAxisUnit(RampUpViewModel.Context context)
    {
        return context switch
        {
            RampUpViewModel.Context.InDetailsView => "ID_Seconds",
            RampUpViewModel.Context.DialogTimeOverSpeed => "ID_Seconds",
            RampUpViewModel.Context.DialogPowerOverTime => "ID_kW",
            RampUpViewModel.Context.DialogTorqueOverSpeedRampUp => "ID_Nm",
            RampUpViewModel.Context.DialogTorqueOverSpeedRampDown => "ID_Nm",
            _ => "<Unknown>",
        };
    }

    public static string GetYAxisName(RampUpViewModel.Context context)
    {
        return context switch
        {
            RampUpViewModel.Context.InDetailsView => "Sizer_ID_RampUpTime",
            RampUpViewModel.Context.DialogTimeOverSpeed => "ID_RampUp_Time",
            RampUpViewModel.Context.DialogPowerOverTime => "ID_Power",
            RampUpViewModel.Context.DialogTorqueOverSpeedRampUp => "ID_Torque",
            RampUpViewModel.Context.DialogTorqueOverSpeedRampDown => "ID_Torque",
            _ => "<Unknown>",
        };
    }

    /// <summary>
    /// Only the power-over-time context plots against time in seconds. Every other context uses
    /// rotation speed in rpm, so DialogTorqueOverSpeedRampUp, for example, gets the pair
    /// "ID_RotationSpeed"/"ID_rpm" on X and "ID_Torque"/"ID_Nm" on Y.
    /// </summary>
    public static string GetXAxisName(RampUpViewModel.Context context)
    {
        return context switch
        {
            RampUpViewModel.Context.DialogPowerOverTime => "ID_RampUp_Time",
            _ => "ID_RotationSpeed",
        };
    }

    public static string GetXAxisUnit(RampUpViewModel.Context context)
    {
        return context switch
        {
            RampUpViewModel.Context.DialogPowerOverTime => "ID_Seconds",
            _ => "ID_rpm",
        };
    }

    /// <summary>
    /// Builds the series for the current Context in a fixed order, and that order is the order of
    /// the returned list. oldCurves is passed through unchanged to the base InsertPointSeries
    /// overload. CreateChart passes null for it.
    /// </summary>
    public List<PointSeries> CreateSeries(List<PointSeries>? oldCurves)
    {
        var pointSeries = new List<PointSeries>();

        // Both inputs must be present even for contexts that read only RampUpCurves, such as time
        // over speed. If either is null, the result is an empty list and the chart has nothing to
        // draw.
        if (RampUpCurves == null)
        {
            return pointSeries;
        }

        if (RampUpLimits == null)
        {
            return pointSeries;
        }

        ICurve2DAccessor? rampUpTorqueOverSpeed = RampUpCurves.RampUpTorqueOverSpeed;
        ICurve2DAccessor? rampDownTorqueOverSpeed = RampUpCurves.RampDownTorqueOverSpeed;
        ICurve2DAccessor? rampUpTimeOverSpeed = RampUpCurves.RampUpTimeOverSpeed;
        ICurve2DAccessor? rampDownTimeOverSpeed = RampUpCurves.RampDownTimeOverSpeed;

        ICurve2DAccessor? motorMaxTorque = RampUpLimits.MotorMaxTorque;
        ICurve2DAccessor? gearboxMaxTorque = RampUpLimits.GearboxMaxTorque;
        ICurve2DAccessor? torqueFromCurrentLimit = RampUpLimits.TorqueFromConverterMaxCurrent;
        ICurve2DAccessor? torqueFromRegenerativeCurrentLimit = RampUpLimits.TorqueFromConverterMaxRegenerativeCurrent;

        ICurve2DAccessor? rampUpPowerOverTime = RampUpCurves.RampUpPowerOverTime;
        ICurve2DAccessor? rampDownPowerOverTime = RampUpCurves.RampDownPowerOverTime;

        ICurve2DAccessor? torqueFromInfeedPower = RampUpLimits.TorqueFromInfeedPower;
        ICurve2DAccessor? torqueFromRegenerativeInfeedPower = RampUpLimits.TorqueFromRegenerativeInfeedPower;

        ICurve2DAccessor? rampUpAccelerationTorqueOverSpeed = RampUpCurves.RampUpAccelerationTorqueOverSpeed;
        ICurve2DAccessor? rampDownDecelerationTorqueOverSpeed = RampUpCurves.RampDownDecelerationTorqueOverSpeed;

        ICurve2DAccessor? counterTorque = RampUpLimits.CounterTorque;

        // A context with no case here produces no series, so the returned list stays empty.
        switch (Context)
        {
            case RampUpViewModel.Context.DialogTimeOverSpeed:
            case RampUpViewModel.Context.InDetailsView:
                InsertPointSeries(pointSeries, rampUpTimeOverSpeed, oldCurves, "Sizer_ID_ChartDescr_RampUpTimeOverSpeed", "SeriesKind_RampUpTimeOverSpeed");
                InsertPointSeries(pointSeries, rampDownTimeOverSpeed, oldCurves, "Sizer_ID_ChartDescr_RampDownTimeOverSpeed", "SeriesKind_RampDownTimeOverSpeed");
                break;
            case RampUpViewModel.Context.DialogTorqueOverSpeedRampUp:
                InsertPointSeries(pointSeries, rampUpTorqueOverSpeed, oldCurves, "Sizer_ID_ChartDescr_RampUpTorqueOverSpeed", "SeriesKind_RampUpTorqueOverSpeed");

                // The ramp-up and ramp-down torque charts use the same text ids and series kinds
                // for the motor, gearbox, converter and infeed limits. Only the underlying curves
                // differ between them.
                InsertPointSeries(pointSeries, motorMaxTorque, oldCurves, "Sizer_ID_Motor", "SeriesKind_RampUpDownLimitMotor");
                InsertPointSeries(pointSeries, gearboxMaxTorque, oldCurves, "Sizer_ID_Gearbox", "SeriesKind_RampUpDownLimitGearBox");
                InsertPointSeries(pointSeries, torqueFromCurrentLimit, oldCurves, "Sizer_ID_ConverterCurrent", "SeriesKind_RampUpDownLimitConverter");
                InsertPointSeries(pointSeries, torqueFromInfeedPower, oldCurves, "Sizer_ID_AllowedPower", "SeriesKind_RampUpDownLimitInfeed");

                InsertPointSeries(pointSeries, rampUpAccelerationTorqueOverSpeed, oldCurves, "Sizer_ID_ChartDescr_RampUpAccelerationTorqueOverSpeed", "SeriesKind_RampUpAccelerationTorqueOverSpeed");
                InsertPointSeries(pointSeries, counterTorque, oldCurves, "Sizer_ID_CounterTorque", "SeriesKind_RampUpCounterTorque");
                break;
            case RampUpViewModel.Context.DialogTorqueOverSpeedRampDown:
                InsertPointSeries(pointSeries, rampDownTorqueOverSpeed, oldCurves, "Sizer_ID_ChartDescr_RampDownTorqueOverSpeed", "SeriesKind_RampDownTorqueOverSpeed");

                InsertPointSeries(pointSeries, motorMaxTorque, oldCurves, "Sizer_ID_Motor", "SeriesKind_RampUpDownLimitMotor");
                InsertPointSeries(pointSeries, gearboxMaxTorque, oldCurves, "Sizer_ID_Gearbox", "SeriesKind_RampUpDownLimitGearBox");
                // Ramp-down reads the regenerative current and regenerative infeed limits under
                // the same kinds as the ramp-up case.
                InsertPointSeries(pointSeries, torqueFromRegenerativeCurrentLimit, oldCurves, "Sizer_ID_ConverterCurrent", "SeriesKind_RampUpDownLimitConverter");
                InsertPointSeries(pointSeries, torqueFromRegenerativeInfeedPower, oldCurves, "Sizer_ID_AllowedPower", "SeriesKind_RampUpDownLimitInfeed");

                InsertPointSeries(pointSeries, rampDownDecelerationTorqueOverSpeed, oldCurves, "Sizer_ID_ChartDescr_RampDownDecelerationTorqueOverSpeed", "SeriesKind_RampDownDecelerationTorqueOverSpeed");
                // Counter torque uses a series kind that depends on the direction, even though
                // both directions read the same limit curve.
                InsertPointSeries(pointSeries, counterTorque, oldCurves, "Sizer_ID_CounterTorque", "SeriesKind_RampDownCounterTorque");
                break;
            case RampUpViewModel.Context.DialogPowerOverTime:
                InsertPointSeries(pointSeries, rampUpPowerOverTime, oldCurves, "Sizer_ID_ChartDescr_RampUpPowerOverTime", "SeriesKind_RampUpPowerOverTime");
                InsertPointSeries(pointSeries, rampDownPowerOverTime, oldCurves, "Sizer_ID_ChartDescr_RampDownPowerOverTime", "SeriesKind_RampDownPowerOverTime");
                break;
        }

        return pointSeries;
    }

    private static void InsertPointSeries(List<PointSeries> list, ICurve2DAccessor? curve, List<PointSeries>? oldCurves, string pointSeriesId, string seriesKind)
    {
        // A curve that is missing or has no points is skipped silently, so a chart only contains
        // series that have data.
        if (curve is null || curve.GetPointCount() <= 0)
        {
            return;
        }

        var points = curve.GetPoints();

        // Every series is placed on axis "Y0", which is the only axis that CreateAxisY creates.
        InsertPointSeries(list, points, oldCurves, pointSeriesId, seriesKind, "Y0");
    }

    /// <summary>
    /// Builds a fresh chart from the current curves. Because null is passed as oldCurves, no
    /// earlier series is handed to the base overload.
    /// </summary>
    public Chart CreateChart(double width, double height)
    {
        var curveDescriptions = CreateSeries(null);

        return CreateCompleteChart(width, height, curveDescriptions);
    }

    private static void SetLegend(Chart chart)
    {
        chart.LegendPlacement = LegendPlacement.Bottom;
        chart.LegendOrientation = Orientation.Horizontal;
        chart.LegendBorderThickness = new Thickness(1);
        chart.LegendBorderBrush = Brushes.Black;
    }

    /// <summary>
    /// Legend styling and the Y axis minimum fix are applied only when the base class returned a
    /// chart.
    /// </summary>
    private Chart CreateCompleteChart(double width, double height, List<PointSeries> curvesToDraw)
    {
        var chart = CreateChart(curvesToDraw, width, height);

        if (chart != null)
        {
            SetLegend(chart);
            FixYAxisMinValue(chart);
        }

        return chart!;
    }

    /// <summary>
    /// Decides whether the curves are replaced by a hint. The checks run in order, and a later
    /// match overwrites hintTextId, so the torque-curve hint wins over the no-motor-data hint,
    /// which in turn wins over the time-limit hint. If both RampUpDownTimeExceedsLimit and
    /// NoMotorDataAvailable are true, the result is (false,
    /// "Sizer_ID_RampUpHint_no_motor_data_available", true). A null error info gives (true, "",
    /// false).
    /// </summary>
    public static (bool showCurves, string hintTextId, bool showHint) HandleErrorHints(RampUpViewModel.Context context,
    RampUpResultErrorInfo? rampUpResultErrorInfo, bool featureToggleStateShowConverterLimitAtMotor)
    {
        string hintTextId = string.Empty;
        bool showCurves = true;

        bool displayMotorData = context switch
        {
            RampUpViewModel.Context.DialogTorqueOverSpeedRampUp or RampUpViewModel.Context.DialogTorqueOverSpeedRampDown => true,
            _ => false
        };

        if (rampUpResultErrorInfo?.RampUpDownTimeExceedsLimit == true)
        {
            hintTextId = "Sizer_ID_RampUpHint_available_torque_too_small";
            showCurves = false;
        }

        if (rampUpResultErrorInfo?.NoMotorDataAvailable == true)
        {
            hintTextId = "Sizer_ID_RampUpHint_no_motor_data_available";
            showCurves = false;
        }

        // Hiding the torque curves applies only to the two torque-over-speed contexts, and only
        // while the converter-limit-at-motor toggle is off.
        if (rampUpResultErrorInfo?.HideTorqueCurves == true
            && !featureToggleStateShowConverterLimitAtMotor
            && displayMotorData)
        {
            hintTextId = "Sizer_ID_RampUp_result_not_available_for_motor_series";
            showCurves = false;
        }

        // showHint follows from whether any rule set a text id, so it can't disagree with
        // hintTextId.
        bool showHint = !string.IsNullOrWhiteSpace(hintTextId);

        return (showCurves, hintTextId, showHint);
    }

    public override List<Axis> CreateAxisY(IList<PointSeries> pointSeries, Dictionary<string, AxisMinMaxPoints> yMinMaxPoints)
    {
        var axes = new List<Axis>();

        // If there are no series, no Y axis is created.
        if (pointSeries.FirstOrDefault() == null)
        {
            return axes;
        }

        // Once a series exists, yMinMaxPoints must contain the key "Y0". Otherwise the indexer
        // throws KeyNotFoundException.
        AxisMinMaxPoints minMaxYAxis0 = yMinMaxPoints["Y0"];

        // This axis is used for the curves.
        var axisY0 = new Axis()
        {
            Id = "Y0", Unit = new TranslatedTextControl() { TextId = GetYAxisUnit(Context) },
            Label = new TranslatedTextControl() { TextId = GetYAxisName(Context), VerticalAlignment = VerticalAlignment.Center },
            Min = minMaxYAxis0.Min, Max = minMaxYAxis0.Max, AxisColor = new SolidColorBrush(Colors.Gray)
        };
        axes.Add(axisY0);
        return axes;
    }

    public override List<DisplayDefinition> CreateDisplayDefinitions()
    {
        // The display definitions are loaded from a XAML resource dictionary, which is read again
        // on every call.
        var resourceDictionary = new ResourceDictionary()
        {
            Source = new System.Uri("pack://application:,,,/Siemens.Sizer.Desktop.Common.UI;component/Controls/DisplayDefinitions.xaml", System.UriKind.Absolute)
        };

        // The "MotorDisplayDefinitions" entry must be a DisplayDefinition array. Any other type
        // makes this cast throw.
        var displayDefinitions = (DisplayDefinition[])resourceDictionary["MotorDisplayDefinitions"];

        return displayDefinitions
            .ToList();
    }
}
