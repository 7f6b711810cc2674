using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Common.PlugIn.Types.Extensions;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.DCLink.PlugIn.Types;
using Siemens.Sizer.Significance;

namespace Desktop.DCLink.UI.PrintingNewGen;

/// <summary>
/// Builds one DC link report result per printable group, optionally nesting the group's line module
/// details.
/// </summary>
public class DcLinkReportProvider : GroupReportProviderBase
{
    public override int Sorting => 160;

    public override string TextId => "ID_PrintDialog_DCLink";

    protected override Guid TypeId => DcLinkGroupType.GroupTypeId;

    protected Guid DeviceTypeId => LineModuleDeviceType.SizerDeviceTypeId;

    public override string ContentName => "DcLinkDevicePropertiesData";

    public override string TemplatePath => BuildTemplatePath("Templates\\DcLinkDevicePropertiesProvider_NewGen.dll");

    public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
    {
        List<IReportResult> list = new List<IReportResult>();
        foreach (IReadOnlyAccessor printable in GetPrintables(sources))
        {
            IReadOnlyGroup? group = printable as IReadOnlyGroup;
            bool hasCombiLineModule = group.HasCombiLineModule();
            // With a combi line module in the group the predicate is always false, so no device is
            // picked and the line module section is left out. Otherwise the first device whose
            // type id string equals the line module type Guid's ToString() is used.
            IReadOnlyDevice? reportDevice = (group?.GetDevices() ?? Array.Empty<IReadOnlyDevice>()).FirstOrDefault((IReadOnlyDevice d) => !hasCombiLineModule && d.DeviceType.DeviceTypeId.Equals(DeviceTypeId.ToString()));
            IReportObject reportObject = CreateReportObject(printable, reportDevice);
            // Each printable yields exactly one result, whether or not it has a line module, and
            // the result lists that printable as its only source.
            list.Add(new PrintReportResult(reportObject, ContentName, new IReadOnlyAccessor[] { printable }, TemplatePath));
        }
        return list;
    }

    private IReportObject CreateReportObject(IReadOnlyAccessor device, IReadOnlyAccessor? child)
    {
        (IDcLinkDataSource, ILineModuleDataSource) dataSource = GetDataSource(device, child);
        IDcLinkDataSource item = dataSource.Item1;
        ILineModuleDataSource item2 = dataSource.Item2;
        LineModuleDevicePropertiesReportObject lineModuleDevicePropertiesReportObject = null;
        // The nested line module object exists only when a matching device was found; otherwise
        // LineModuleReportObject stays null.
        if (child != null)
        {
            LineModuleDevicePropertiesReportObject obj = new LineModuleDevicePropertiesReportObject
            {
                GeneralLabels = item2?.GetGeneralLabels(child),
                SpecialProductProperties = item2?.GetPropertiesData(child),
                OverallState = item2?.GetOverallState(child),
                DetailsAndOptions = item2?.GetDetailsAndOptions(child),
                ArticleNumbers = item2?.GetArticleNumbers(child),
                CatalogData = item2?.GetCatalogData(child),
                TypeDescription = item2?.GetTypeDescription(child),
                Utilization = item2?.GetUtilizationData(child),
                ProductImage = item2?.GetProductImage(child)
            };
            lineModuleDevicePropertiesReportObject = obj;
        }
        return new DcLinkReportObject
        {
            SpecialProductProperties = item?.GetPropertiesData(device),
            OverallState = item?.GetOverallState(device),
            GeneralLabels = item?.GetGeneralLabels(device),
            TableData = item?.GetTableData(),
            PowerCalculationMethod = (item?.GetPowerCalculationMethod() ?? default),
            AllDeviceStatusMessages = item?.GetAllDeviceStatusMessages(device),
            LineModuleReportObject = lineModuleDevicePropertiesReportObject
        };
    }

    private (IDcLinkDataSource?, ILineModuleDataSource?) GetDataSource(IReadOnlyAccessor device, IReadOnlyAccessor? child)
    {
        // Without a resolver both sources are null, so the report object is still built, with null
        // properties and the default power calculation method.
        if (device == null || base.Resolver == null)
        {
            return (null, null);
        }
        ILineModuleDataSourceFactory lineModuleDataSourceFactory = base.Resolver.Resolve<ILineModuleDataSourceFactory>();
        IDcLinkDataSource? item = lineModuleDataSourceFactory?.GetDcLinkDataSource(device.Id);
        // The line module source is looked up by the group's id, not the child device's id. It is
        // only requested when a line module device was found.
        ILineModuleDataSource? item2 = ((child == null) ? null : lineModuleDataSourceFactory?.GetLineModuleDataSource(device.Id));
        return (item, item2);
    }
}
