/*
 * Declares a cloneable provider of the configuration consequence for a converter, computed under a
 * cancellation token.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel;
using System.Threading;

namespace Shared.Converter.DomainServices.Interfaces;

public interface IConverterConfigConsequenceProvider : ICloneable<IConverterConfigConsequenceProvider>
{
    IConfigurationConsequence GetConfigurationConsequence(CancellationToken cancelToken);
}
