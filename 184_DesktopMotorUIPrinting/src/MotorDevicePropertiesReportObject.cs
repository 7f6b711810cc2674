using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop;
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Motor.UI.Printing;

/// <summary>
/// Report data for one rotary motor's device-properties section. The template treats the object as
/// printable only once IsFilled is true.
/// </summary>
public class MotorDevicePropertiesReportObject : DrivesReportObject
{
    /// <summary>
    /// Chart of n(t) load cycle.
    /// </summary>
    public ChartData? ChartData { get; set; }

    /// <summary>
    /// Inertia Ratio data
    /// </summary>
    public PrintableTable<ParameterRow>? InertiaRatioData { get; set; }

    /// <summary>
    /// Motor utilization status data says whether motor was overloaded or underloaded
    /// </summary>
    public DataRowList<UtilizationDataRow>? MotorUtilization { get; set; }

    /// <summary>
    /// Motor load peak values
    /// </summary>
    public DataRowList<PeakAndEffectiveValuesRow>? MotorPeakValues { get; set; }

    /// <summary>
    /// Motor load effective values
    /// </summary>
    public DataRowList<PeakAndEffectiveValuesRow>? MotorEffectiveValues { get; set; }

    /// <summary>
    /// Article number and article description data
    /// </summary>
    public DataRowList<ArticleData>? ArticleData { get; set; }

    /// <summary>
    /// Speed limits
    /// </summary>
    public PrintableTable<ParameterRow>? MotorSpeedData { get; set; }

    /// <summary>
    /// Mechanical brake catalog data
    /// </summary>
    public DataRowList<MechanicalBrakeRow>? MechanicalBrakeCatalogDataValues { get; set; }

    /// <summary>
    /// Mechanical brake suitability information
    /// </summary>
    public DataRowList<MechanicalBrakeSuitabilityRow>? MechanicalBrakeSuitabilityValues { get; set; }

    /// <summary>
    /// Will be true in case all necessary ReportObject-Data is filled and false otherwise.
    /// </summary>
    public override bool IsFilled =>
        base.IsFilled
        && ArticleData is not null
        && MotorUtilization is not null
        && CatalogData is not null
        && DetailsAndOptions is not null
        && InertiaRatioData is not null
        && MotorPeakValues is not null
        && MotorEffectiveValues is not null
        && ChartData is not null
        && MotorSpeedData is not null;

}
