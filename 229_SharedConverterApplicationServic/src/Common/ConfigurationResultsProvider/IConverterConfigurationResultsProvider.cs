/*
 * Declares a cloneable contract that returns an optional configuration status and takes a
 * cancellation token so the caller can stop the lookup.
 */
using System.Threading;
using Shared.Common.DomainModel;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.ApplicationServices.Common.ConfigurationResultsProvider;

public interface IConverterConfigurationResultsProvider : ICloneable<IConverterConfigurationResultsProvider>
{
    /// <summary>
    /// Gets the configuration result.
    /// </summary>
    /// <returns>The configuration result.</returns>
    IConfigurationStatus? GetConfigurationResult(CancellationToken cancelToken);
}
