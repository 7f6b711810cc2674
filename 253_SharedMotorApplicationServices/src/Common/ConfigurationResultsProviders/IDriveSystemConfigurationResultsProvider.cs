/*
 * Exposes a motor primary order number and, for the given motor product data, returns the motor
 * and tacgen configuration engine results as one tuple. Implementations are cloneable.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

public interface IDriveSystemConfigurationResultsProvider : ICloneable<IDriveSystemConfigurationResultsProvider>
{
    string MotorPrimaryOrderNumber { get; }
    (ConfigurationEngineServiceResult motorConfigResult, ConfigurationEngineServiceResult tacgenConfigResult) GetConfigurationResults(
        MotorProductData motorProductData, CancellationToken cancelToken);
}
