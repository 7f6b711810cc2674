/*
 * Turns load cycle devices into print reports, producing one result per printable device, each
 * bound to the same template and content name. For each device, a data source is resolved through
 * the device's group, and its sections fill a report object. If no data source can be obtained, a
 * report object is still produced, with every section null and mode Normal. Derived providers such
 * as the import report override the identity properties and reuse this pipeline.
 */
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Load.PlugIn.Types;
using System;
using System.Collections.Generic;

namespace Desktop.Load.UI.PrintingNewGen
{
  public class LoadCycleReportProvider : ReportProviderBase
  {
    public override string ContentName => "LoadCycleDevicePropertiesData";

    public override string TemplatePath => base.BuildTemplatePath("Templates\\LoadCycleDeviceProperties_NewGen.dll");

    public override int Sorting => 120;

    public override string TextId => "ID_PrintDialog_LoadCycle";

    protected override Guid TypeId => LoadCycleDeviceType.SizerDeviceTypeId;

    public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
    {
      List<IReportResult> reportResultList = new List<IReportResult>();
      foreach (IReadOnlyAccessor source in this.GetPrintables(sources))
      {
        IReportObject reportObject = this.CreateReportObject(source);
        // Each result lists only its own device as its source, so every device is rendered
        // separately with the shared template.
        reportResultList.Add((IReportResult) new PrintReportResult(reportObject, this.ContentName, (IEnumerable<IReadOnlyAccessor>) new IReadOnlyAccessor[1]
        {
          source
        }, this.TemplatePath));
      }
      return (IEnumerable<IReportResult>) reportResultList;
    }

    protected virtual IReportObject CreateReportObject(IReadOnlyAccessor device)
    {
      ILoadCycleDataSource dataSource = this.GetDataSource(device);
      return (IReportObject) new LoadCycleDevicePropertiesReportObject()
      {
        // The null-conditional calls let a missing data source produce empty sections instead of
        // failing.
        GeneralLabels = dataSource?.GetGeneralLabels(device),
        MechanicsData = dataSource?.GetMechanicsData(),
        ChartData = dataSource?.GetChartData(),
        TableData = dataSource?.GetTableData(),
        OptionalValues = dataSource?.GetOptionalTableData(),
        OverallState = dataSource?.GetOverallState(device),
        SpecialProductProperties = dataSource?.GetPropertiesData(device),
        Mode = (int) this.GetMode(dataSource)
      };
    }

    protected LoadCycleMode GetMode(ILoadCycleDataSource dataSource)
    {
      // Constant load takes precedence: a source flagged as both constant load and import reports
      // ConstantLoad, and anything else that is not an import is Normal.
      if (dataSource != null && dataSource.IsConstantLoad)
        return LoadCycleMode.ConstantLoad;
      return dataSource != null && dataSource.IsLoadCycleImport ? LoadCycleMode.Import : LoadCycleMode.Normal;
    }

    protected ILoadCycleDataSource GetDataSource(IReadOnlyAccessor device)
    {
      // Returns null when there is no device, no resolver, or the accessor is not a device, which
      // leads the caller to an empty report object.
      if (device == null || this.Resolver == null || !(device is IReadOnlyDevice readOnlyDevice))
        return (ILoadCycleDataSource) null;
      IReadOnlyGroup group = readOnlyDevice.GetGroup();
      // The group id is passed as the axis id that the factory looks up in the project.
      return this.Resolver.Resolve<ILoadCycleDataSourceFactory>()?.GetLoadCycleDataSource(group.Id);
    }
  }
}
