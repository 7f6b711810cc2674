/*
 * Builds the printable report object for constant-load devices by reusing the load-cycle report
 * provider and adding the constant-load values to its output.
 */
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using System;

namespace Desktop.Load.UI.PrintingNewGen;

public class ConstantLoadReportProvider : LoadCycleReportProvider
{
    public override int Sorting => 123;

    public override string TextId => "ID_PrintDialog_ConstantLoad";

    protected override Guid TypeId => ConstantLoadDeviceType.SizerDeviceTypeId;

    /// <summary>
    /// Each section goes through the null-conditional operator, so when no data source is found
    /// every section stays null. Mode is the exception: GetMode is still called and receives the
    /// null data source.
    /// </summary>
    protected override IReportObject CreateReportObject(IReadOnlyAccessor device)
    {
        var dataSource = GetDataSource(device);

        var report = new LoadCycleDevicePropertiesReportObject
        {
            GeneralLabels = dataSource?.GetGeneralLabels(device),
            MechanicsData = dataSource?.GetMechanicsData(),
            ChartData = dataSource?.GetChartData(),
            TableData = dataSource?.GetTableData(),
            OptionalValues = dataSource?.GetOptionalTableData(),
            OverallState = dataSource?.GetOverallState(device),
            SpecialProductProperties = dataSource?.GetPropertiesData(device),
            Mode = (int) GetMode(dataSource),
            ConstantLoadValues = dataSource?.GetConstantLoadValues()
        };

        return report;
    }
}
