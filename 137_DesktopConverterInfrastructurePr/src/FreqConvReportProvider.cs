/*
 * Builds the print reports for frequency converter devices. CreateResults makes one
 * PrintReportResult for each printable source, pairing a report object with ContentName, the
 * single item and TemplatePath. CreateReportObject fills each report section from a data source.
 * GetDataSource gets that data source through factories resolved from Resolver, keyed by the id of
 * the device's group.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;

namespace Desktop.Converter.Infrastructure.PrintingNewGen
{
    public class FreqConvReportProvider : ReportProviderBase
    {
        /// <inheritdoc />
        public override string ContentName => "FreqConvDevicePropertiesData";

        /// <inheritdoc />
        public override string TemplatePath => BuildTemplatePath(@"Templates\FreqConvDeviceProperties.dll");

        /// <inheritdoc />
        public override int Sorting => 150;

        /// <inheritdoc />
        public override string TextId => "ID_PrintDialog_FreqConv";

        /// <inheritdoc/>
        protected override Guid TypeId => Guids4Plugin.FrequencyConverterDeviceTypeId;

        /// <inheritdoc />
        public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
        {
            List<IReportResult> results = [];

            // Each item yields exactly one result, so the result count equals the number of items
            // GetPrintables returns.
            foreach (IReadOnlyAccessor item in GetPrintables(sources))
            {
                IReportObject reportObjects = CreateReportObject(item);
                results.Add(new PrintReportResult(reportObjects, ContentName, [item], TemplatePath));
            }

            return results;
        }

        private IReportObject CreateReportObject(IReadOnlyAccessor device)
        {
            var dataSource = GetDataSource(device);
            if (dataSource == null)
            {
                // The item still gets a result when no data source exists, but its report object
                // has none of its sections set.
                return new FreqConvDevicePropertiesReportObject();
            }

            FreqConvDevicePropertiesReportObject result = new FreqConvDevicePropertiesReportObject
            {
                GeneralLabels = dataSource.GetGeneralLabels(device),
                SpecialProductProperties = dataSource.GetPropertiesData(device),
                OverallState = dataSource.GetOverallState(device),
                TypeDescription = dataSource.GetTypeDescription(device),
                ArticleNumbers = dataSource.GetArticleNumbers(device),
                CatalogData = dataSource.GetCatalogData(device),
                OperatingConditions = dataSource.GetOperatingConditions(device),
                Utilization = dataSource.GetUtilizationData(device),
                BreakingResistorCatalogData = dataSource.GetBrakingResistorCatalogData(device),
                BreakingResistorSuitability = dataSource.GetBrakingResistorSuitabilityData(device),
                DetailsAndOptions = dataSource.GetDetailsAndOptions(device),
                ProductImage = dataSource.GetProductImage(device)
            };

            return result;
        }

        private Desktop.Common.Infrastructure.PrintingModule.Interfaces.IFreqConvDataSource? GetDataSource(IReadOnlyAccessor device)
        {
            // Without a Resolver, no factory can be resolved, so every item falls back to an empty
            // report object.
            if (device == null || Resolver == null)
            {
                return null;
            }

            // Only IReadOnlyDevice exposes GetGroup, so any other kind of accessor gets no data
            // source.
            IReadOnlyDevice? freqConvDevice = device as IReadOnlyDevice;
            if (freqConvDevice == null)
            {
                return null;
            }

            // The group's id is passed to the factory as parentAxisId. The factory returns null
            // when no axis has that id.
            IReadOnlyGroup drivesGroup = freqConvDevice.GetGroup();
            IFreqConvDataSourceFactory factory = Resolver.Resolve<IFreqConvDataSourceFactory>();
            // The factory creates a logger for the article description only when
            // EnableArticleTextLogging is true.
            IFeatureToggleState featureToggleState = Resolver.Resolve<IFeatureToggleState>();

            // If no factory is registered, the null-conditional call gives null, which leads to an
            // empty report object.
            return factory?.GetFreqConvDataSource(drivesGroup.Id, featureToggleState.EnableArticleTextLogging);
        }
    }
}
