/*
 * Factory contract that creates an auxiliary-current data provider for the motor of one axis.
 */
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorAuxCurrentProviderFactory
{
    IAuxiliaryCurrentDataProvider CreateForMotor(string axisId);
}
