/*
 * Extends ConverterDataFactory with the power-cable view of converter data, passing every
 * dependency to the base constructor unchanged. It adds no state; its one getter reuses the base
 * axis lookup and drive-type branch.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.Infrastructure.Factories.Common
{
    public class ConverterDataFactoryForPowerCables : ConverterDataFactory, IConverterDataForPowerCablesFactory
    {
        public ConverterDataFactoryForPowerCables(
            IDBAdapterForFreqConv dBAdapterForFreqConv,
            IDBAdapterForMotorModules dBAdapterForMotorModules,
            IDBAdapterForPortfolioSelection portfolioSelectionQueries,
            IDBAdapterForDcLink dbAdapterForDcLink,
            IConfigurator configurator, 
            IConfigInputBuilderFactory configInputBuilderFactory, 
            ISizerGlobalization globalization, 
            IPortfolioSelectionSettingsProviderFactory portfolioSelectionSettingsProviderFactory, 
            IReadOnlyProject project) 
            : base(dBAdapterForFreqConv, dBAdapterForMotorModules, portfolioSelectionQueries, dbAdapterForDcLink, configurator, configInputBuilderFactory, globalization, portfolioSelectionSettingsProviderFactory, project)
        {
        }

        /// <summary>
        /// Calls GetConverterData with no order number and narrows with as. The result is null for
        /// an unknown axis or when the built frequency-converter or motor-module object does not
        /// implement IConverterDataForPowerCables.
        /// </summary>
        public IConverterDataForPowerCables GetConverterDataForPowerCables(string axisId)
        {
            return GetConverterData(axisId) as IConverterDataForPowerCables;
        }
    }
}
