/*
 * Produces the motor module device-properties print report. For each printable device it resolves
 * a motor module data source through the plugin resolver. It then copies that source's labels,
 * properties, state, type description, article numbers, catalog data, utilization, details and
 * image into a report object bound to the device template.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Converter.Infrastructure.PrintingNewGen;

public class MotorModuleReportProvider : ReportProviderBase
{
    public override string ContentName => "MotorModuleDevicePropertiesData";

    public override string TemplatePath => BuildTemplatePath(@"Templates\MotorModuleDeviceProperties.dll");

    public override int Sorting => 151;
    
    public override string TextId => "ID_PrintDialog_MotorModule";

    protected override Guid TypeId => Guids4Plugin.MotorModuleDeviceTypeId;

    /// <summary>
    /// Returns one result per printable device, each with a one-element source array so the report
    /// belongs to that device alone. Input with no printables gives an empty list.
    /// </summary>
    public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
    {
        var reportResults = new List<IReportResult>();

        foreach (var device in this.GetPrintables(sources))
        {
            var reportObject = this.CreateReportObject(device);
            reportResults.Add(new PrintReportResult(reportObject, this.ContentName, new IReadOnlyAccessor[] { device }, this.TemplatePath));
        }

        return reportResults;
    }

    private IReportObject CreateReportObject(IReadOnlyAccessor device)
    {
        var arDeCategoryRow = this.GetDataSource(device);

        // A device without a data source still gets a report, holding an empty object. This keeps
        // the number of results equal to the number of printable devices.
        if (arDeCategoryRow == null)
        {
            return new MotorModuleDevicePropertiesReportObject();
        }

        var reportObject = new MotorModuleDevicePropertiesReportObject
        {
            GeneralLabels = arDeCategoryRow.GetGeneralLabels(device),
            SpecialProductProperties = arDeCategoryRow.GetPropertiesData(device),
            OverallState = arDeCategoryRow.GetOverallState(device),
        };
        reportObject.TypeDescription = arDeCategoryRow.GetTypeDescription(device);
        reportObject.ArticleNumbers = arDeCategoryRow.GetArticleNumbers(device);
        reportObject.CatalogData = arDeCategoryRow.GetCatalogData(device);
        reportObject.Utilization = arDeCategoryRow.GetUtilizationData(device);
        reportObject.DetailsAndOptions = arDeCategoryRow.GetDetailsAndOptions(device);
        reportObject.ProductImage = arDeCategoryRow.GetProductImage(device);
        return reportObject;
    }

    private IMotorModuleDataSource GetDataSource(IReadOnlyAccessor device)
    {
        if (device == null || this.Resolver == null)
        {
            return null;
        }

        // Only devices can be looked up here; any other accessor yields no data source.
        var psModuleDevice = device as IReadOnlyDevice;

        if (psModuleDevice == null)
        {
            return null;
        }

        // The device's group id is passed as the parent axis id, which the factory uses to find
        // the axis. The feature toggle decides whether article text logging is enabled.
        var group = psModuleDevice.GetGroup();
        var dataSourceFactory = this.Resolver.Resolve<IMotorModuleDataSourceFactory>();
        var featureToggleState = this.Resolver.Resolve<IFeatureToggleState>();
        return dataSourceFactory == null ? null : dataSourceFactory.GetMotorModuleDataSource(device, group.Id, featureToggleState.EnableArticleTextLogging);
    }
}
