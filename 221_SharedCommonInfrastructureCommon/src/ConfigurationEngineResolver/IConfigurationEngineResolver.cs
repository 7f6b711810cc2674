/*
 * Picks the configurator engine for a product series id, which may be null.
 */
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.Commons.ConfigurationEngineResolver;

public interface IConfigurationEngineResolver
{
    IConfigurator ResolveEngine(int? productSeriesId);
}
