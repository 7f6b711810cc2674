/*
 * Factory contract that returns the motor data used for the converter configuration of a given
 * axis.
 */
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorDataForConverterConfigFactory
{
    IMotorDataForConverterConfig GetMotorDataForConverterConfig(string axisId);
}
