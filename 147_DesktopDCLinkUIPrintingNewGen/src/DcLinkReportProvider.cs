/*
 * Turns each printable DC link group into one print report result, pairing the group's DC link
 * data with the properties of one line module device in it, if any. CreateResults picks that
 * device and CreateReportObject fills a DcLinkReportObject with a nested line module object.
 * GetDataSource gets both data sources from a factory resolved through the base class Resolver.
 * When no device is picked, the nested object stays null and only the DC link part is filled.
 */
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

public class DcLinkReportProvider : GroupReportProviderBase
{
    public override int Sorting => 160;

    public override string TextId => "ID_PrintDialog_DCLink";

    protected override Guid TypeId => DcLinkGroupType.GroupTypeId;

    /// <summary>
    /// Compared with each device's DeviceTypeId against the Guid's ToString text, so the stored id
    /// must match that hyphenated form exactly.
    /// </summary>
    protected Guid DeviceTypeId => LineModuleDeviceType.SizerDeviceTypeId;

    public override string ContentName => "DcLinkDevicePropertiesData";

    public override string TemplatePath => BuildTemplatePath("Templates\\DcLinkDevicePropertiesProvider_NewGen.dll");

    public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
    {
        List<IReportResult> results = new List<IReportResult>();
        foreach (IReadOnlyAccessor printable in GetPrintables(sources))
        {
            IReadOnlyGroup? group = printable as IReadOnlyGroup;
            bool hasCombiLineModule = group.HasCombiLineModule();
            // When the group has a combi line module, the predicate rejects every device and
            // reportDevice is null. Otherwise it is the first device of the sizer line module
            // type, or null if there is none or the accessor is not a group.
            IReadOnlyDevice? reportDevice = (group?.GetDevices() ?? Array.Empty<IReadOnlyDevice>()).FirstOrDefault((IReadOnlyDevice d) => !hasCombiLineModule && d.DeviceType.DeviceTypeId.Equals(DeviceTypeId.ToString()));
            IReportObject reportObject = CreateReportObject(printable, reportDevice);
            // Each result names only its own printable as source and shares the same content name
            // and template.
            results.Add(new PrintReportResult(reportObject, ContentName, new IReadOnlyAccessor[] { printable }, TemplatePath));
        }
        return results;
    }

    private IReportObject CreateReportObject(IReadOnlyAccessor device, IReadOnlyAccessor? child)
    {
        (IDcLinkDataSource, ILineModuleDataSource) dataSource = GetDataSource(device, child);
        IDcLinkDataSource dcLinkDataSource = dataSource.Item1;
        ILineModuleDataSource lineModuleDataSource = dataSource.Item2;
        // Stays null when no line module device was picked, so the report then carries no line
        // module section.
        LineModuleDevicePropertiesReportObject lineModuleDevicePropertiesReportObject = null;
        if (child != null)
        {
            lineModuleDevicePropertiesReportObject = new LineModuleDevicePropertiesReportObject
            {
                GeneralLabels = lineModuleDataSource?.GetGeneralLabels(child),
                SpecialProductProperties = lineModuleDataSource?.GetPropertiesData(child),
                OverallState = lineModuleDataSource?.GetOverallState(child),
                DetailsAndOptions = lineModuleDataSource?.GetDetailsAndOptions(child),
                ArticleNumbers = lineModuleDataSource?.GetArticleNumbers(child),
                CatalogData = lineModuleDataSource?.GetCatalogData(child),
                TypeDescription = lineModuleDataSource?.GetTypeDescription(child),
                Utilization = lineModuleDataSource?.GetUtilizationData(child),
                ProductImage = lineModuleDataSource?.GetProductImage(child)
            };
        }
        return new DcLinkReportObject
        {
            SpecialProductProperties = dcLinkDataSource?.GetPropertiesData(device),
            OverallState = dcLinkDataSource?.GetOverallState(device),
            GeneralLabels = dcLinkDataSource?.GetGeneralLabels(device),
            TableData = dcLinkDataSource?.GetTableData(),
            PowerCalculationMethod = (dcLinkDataSource?.GetPowerCalculationMethod() ?? default),
            AllDeviceStatusMessages = dcLinkDataSource?.GetAllDeviceStatusMessages(device),
            LineModuleReportObject = lineModuleDevicePropertiesReportObject
        };
    }

    private (IDcLinkDataSource?, ILineModuleDataSource?) GetDataSource(IReadOnlyAccessor device, IReadOnlyAccessor? child)
    {
        // Returning two nulls leaves every DC link field below null instead of failing.
        if (device == null || base.Resolver == null)
        {
            return (null, null);
        }
        ILineModuleDataSourceFactory lineModuleDataSourceFactory = base.Resolver.Resolve<ILineModuleDataSourceFactory>();
        IDcLinkDataSource? dcLinkDataSource = lineModuleDataSourceFactory?.GetDcLinkDataSource(device.Id);
        // Requested only when a line module device was picked, and keyed by the group's id rather
        // than the child's.
        ILineModuleDataSource? lineModuleDataSource = ((child == null) ? null : lineModuleDataSourceFactory?.GetLineModuleDataSource(device.Id));
        return (dcLinkDataSource, lineModuleDataSource);
    }
}
