/*
 * Produces frequency-converter data for an axis by reusing the converter-data lookup of the base
 * class and narrowing its result to the frequency-converter interface. The constructor forwards
 * its dependencies to the base and passes null for the motor-module adapter.
 */
using Desktop.Converter.Infrastructure.Factories.Common;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.Infrastructure.Factories.FrequencyConverter
{
    public class FreqConvDataFactory : ConverterDataFactory, IFreqConvDataFactory
    {
        public FreqConvDataFactory(
           IDBAdapterForFreqConv dBAdapterForFreqConv,
           IDBAdapterForPortfolioSelection portfolioSelectionQueries,
           IDBAdapterForDcLink dbAdapterForDcLink,
           IConfigurator configurator,
           IConfigInputBuilderFactory configInputBuilderFactory,
           ISizerGlobalization globalization,
           IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory,
           IReadOnlyProject project) :
             base(dBAdapterForFreqConv,
                 dBAdapterForMotorModules: null,
                 portfolioSelectionQueries,
                 dbAdapterForDcLink,
                 configurator,
                 configInputBuilderFactory,
                 globalization,
                 portfolioSelectionSettingsProviderFactory,
                 project)
        { }

        /// <summary>
        /// Returns null when the base lookup yields nothing, or yields data that does not implement
        /// IFreqConvData, because the as-cast turns a mismatched type into null instead of
        /// throwing.
        /// </summary>
        public IFreqConvData? GetFreqConvData(string axisId, string? userSelectedOrderNumber = null)
        {
            var converterData = GetConverterData(axisId, userSelectedOrderNumber);
            return converterData as IFreqConvData;
        }
    }
}
