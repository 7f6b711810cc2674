/*
 * Holds the data blocks that a motor or drive system report prints. These are article data and
 * numbers, type description, motor catalog blocks named by their place on the page, configuration
 * details and options, a chart, operating points, utilization tables and parameter rows. Every
 * block is nullable, so a collector sets only the blocks that apply to the device.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;

namespace Desktop.Motor.UI.Printing.DevicePropertiesReportObject;

public class MotorOrDriveSystemDevicePropertiesReportObject : ReportObject
{
    public DataRowList<ArticleData>? ArticleData { get; set; }
    /// <summary>
    /// Article numbers are a table, unlike the row lists around them.
    /// </summary>
    public TableData? ArticleNumbers { get; set; }
    public TypeDescriptionData? TypeDescription { get; set; }
    public DataRowList<CatalogDataRow>? MotorDataBlockUpperLeft { get; set; }
    /// <summary>
    /// Same upper-left position as the block above, but typed with mains-motor-at-converter
    /// extension rows instead of plain catalog rows.
    /// </summary>
    public DataRowList<MainsMotorAtConverterCatalogDataExtensionRow>? MotorDataBlockUpperLeft87Hz { get; set; }
    public DataRowList<CatalogDataRow>? MotorDataBlockMiddleLeft { get; set; }
    /// <summary>
    /// The lower-left block holds mechanical brake rows rather than catalog rows.
    /// </summary>
    public DataRowList<MechanicalBrakeRow>? MotorDataBlockLowerLeft { get; set; }
    public DataRowList<CatalogDataRow>? MotorDataBlockUpperRight { get; set; }
    public DataRowList<CatalogDataRow>? MotorDataBlockMiddleRight { get; set; }
    public DetailsAndOptionsData? ConfigurationDetailsAndOptions { get; set; }
    public ChartData? ChartData { get; set; }
    public DataRowList<OperationPoint>? MotorOperationPoints { get; set; }
    public DataRowList<UtilizationDataRow>? MotorUtilization { get; set; }
    public DataRowList<UtilizationDataRow>? GearBoxUtilization { get; set; }
    public DataRowList<UtilizationDataRow>? MechanicalBrakeUtilization { get; set; }
    public DataRowList<ParameterRow>? MotorCurrents { get; set; }
    public DataRowList<ParameterRow>? MotorSpeed { get; set; }
    public DataRowList<ParameterRow>? MotorInertia { get; set; }
    public DataRowList<UtilizationDataRow>? BrakingResistorUtilization { get; set; }
    public DataRowList<ParameterRow>? BrakingResistorData { get; set; }
}
