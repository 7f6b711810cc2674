/*
 * Adds a GetStatus overload taking a ConfigurationEngineServiceInput and passes its order numbers,
 * context and culture to the configurator. A null configurator or null input yields null.
 */
using System.Threading;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.DomainServices.Commons.ConfigurationEngine;

public static class IConfiguratorExtensions
{
    public static IConfigurationStatus GetStatus(this IConfigurator configurator, ConfigurationEngineServiceInput input,
        CancellationToken cancellationToken = default)
    {
        if (configurator is null || input is null)
        {
            return null;
        }

        return configurator.GetStatus(input.OrderNumbers4PrimaryProduct, input.ConfigContext, input.CultureInfo, cancellationToken);
    }
}
