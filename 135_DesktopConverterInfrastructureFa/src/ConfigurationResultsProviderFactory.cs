/*
 * Builds a configuration-results provider for one line module by pairing the shared configurator
 * with a line-module input builder for that id.
 */
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common.ConfigurationResultsProvider;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.Infrastructure.Factories;

public class ConfigurationResultsProviderFactory : IConfigurationResultsProviderFactory
{
    public ConfigurationResultsProviderFactory(IConfigurator configurator,
       ILineModuleConfigInputBuilderFactory lineModuleConfigInputBuilderFactory,
       ISizerGlobalization globalization)
    {
        Configurator = configurator;
        LineModuleConfigInputBuilderFactory = lineModuleConfigInputBuilderFactory;
        SizerGlobalization = globalization;
    }

    private IConfigurator Configurator { get; }
    private ILineModuleConfigInputBuilderFactory LineModuleConfigInputBuilderFactory { get; }
    private ISizerGlobalization SizerGlobalization { get; }

    public IConverterConfigurationResultsProvider CreateForLineModule(string lineModuleId)
    {
        // The culture is read on every call rather than once at construction, so providers created
        // after a culture change use the new culture. The second builder argument is passed as
        // null.
        return new ConverterConfigurationResultsProvider(Configurator, LineModuleConfigInputBuilderFactory.GetLineModuleInputBuilder(lineModuleId, null, SizerGlobalization.GetCurrentCulture()));
    }
}
