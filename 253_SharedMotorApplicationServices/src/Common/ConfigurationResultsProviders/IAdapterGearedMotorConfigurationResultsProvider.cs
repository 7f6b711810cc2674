/*
 * Supplies the primary order numbers of a motor and a gearbox, and returns their configuration
 * engine results as one tuple with the gearbox first. Implementations are cloneable.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;

namespace Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

public interface IAdapterGearedMotorConfigurationResultsProvider: ICloneable<AdapterGearedMotorConfigResultsProvider>
{
    string MotorPrimaryOrderNumber { get; }
    string GearboxPrimaryOrderNumber { get; }
    (ConfigurationEngineServiceResult confResultForGearbox, ConfigurationEngineServiceResult confResultForMotor) GetConfigurationResults(
        CancellationToken cancelToken);
}
