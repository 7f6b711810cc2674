/*
 * Declares a per-axis factory for configuration results providers. Motor, linear and geared
 * variants share one return type, while adapter geared motors and drive systems get their own
 * provider interfaces.
 */
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IConfigurationResultsProviderFactory
{
    IMotorConfigurationResultsProvider CreateForMotor(string axisId);
    IMotorConfigurationResultsProvider CreateForLinearMotor(string axisId);
    /// <summary>
    /// Also takes a linear product id and the order numbers from an existing configuration.
    /// </summary>
    IMotorConfigurationResultsProvider CreateForLinearMotor4CurrentConfig(string axisId, LinearMotorProductDataId linearMotorProductDataId, IOrderNumbers orderNumbersFromConfiguration);
    IMotorConfigurationResultsProvider CreateForGearedMotor(string axisId);
    IAdapterGearedMotorConfigurationResultsProvider CreateForAdapterGearedMotor(string axisId);
    IDriveSystemConfigurationResultsProvider CreateForDriveSystem(string axisId);
}
