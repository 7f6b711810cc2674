/*
 * Factory contract that builds a converter configuration results provider for one line module,
 * given its id.
 */
using Shared.Converter.ApplicationServices.Common.ConfigurationResultsProvider;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IConfigurationResultsProviderFactory
{
    IConverterConfigurationResultsProvider CreateForLineModule(string lineModuleId);
}
