/*
 * Produces one spindle report per printable device. Each report gets its own data source, taken
 * from a factory and keyed by the id of the parent of the device's group. The report object holds
 * the general labels, the mechanics data, the two load-point columns and the overall state.
 */
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;

namespace Desktop.Load.Infrastructure.PrintingNewGen;

public class SpindleReportProvider : ReportProviderBase
{
    public override string ContentName => "SpindlePropertiesData";

    public override string TemplatePath => BuildTemplatePath("Templates\\SpindleDeviceProperties.dll");

    public override int Sorting => 125;

    public override string TextId => "ID_PrintDialog_Spindle";

    protected override Guid TypeId => SpindleWithLoadPointsDeviceType.SizerDeviceTypeId;

    public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
    {
        var results = new List<IReportResult>();

        var devices = GetPrintables(sources);

        // Each device gets a separate result that lists only that device.
        foreach (var device in devices)
        {
            var reportObject = CreateReportObject(device);
            results.Add(new PrintReportResult(reportObject, ContentName, new[] { device }, TemplatePath));
        }

        return results;
    }

    private IReportObject CreateReportObject(IReadOnlyAccessor device)
    {
        var dataSource = GetDataSource(device);

        // If no data source is found, every section of the report object is left null.
        var report = new SpindleReportObject
        {
            GeneralLabels = dataSource?.GetGeneralLabels(device),
            MechanicsData = dataSource?.MechanicalSystemDataSource.GetMechanicsData(),
            LeftColumnLoadPoints = dataSource?.GetLeftColumnLoadPoints(),
            RightColumnLoadPoints = dataSource?.GetRightColumnLoadPoints(),
            MechanicsState = dataSource?.GetOverallState(device)
        };

        return report;
    }

    /// <summary>
    /// Returns null when there is no resolver or when the accessor is not a device.
    /// </summary>
    private ISpindleDataSource? GetDataSource(IReadOnlyAccessor device)
    {
        if (Resolver == null)
        {
            return null;
        }

        if (device is not IReadOnlyDevice myDevice)
        {
            return null;
        }

        // The factory is keyed by the parent of the device's group. This is the same level
        // SpindleDataSource uses for the group name when neither gantry nor main/sub applies.
        var group = myDevice.GetGroup().GetParent();

        return Resolver.Resolve<ISpindleDataSourceFactory>().GetSpindleDataSource(group.Id);
    }
}
