/*
 * Exposes a motor primary order number and returns a single configuration engine result under a
 * cancellation token. Implementations are cloneable.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

namespace Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

public interface IMotorConfigurationResultsProvider : ICloneable<IMotorConfigurationResultsProvider>
{
    string MotorPrimaryOrderNumber { get; }

    ConfigurationEngineServiceResult GetConfigurationResult(CancellationToken cancelToken);
}
