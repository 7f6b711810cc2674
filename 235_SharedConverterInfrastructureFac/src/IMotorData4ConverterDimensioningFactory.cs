/*
 * Factory contract that returns the motor data needed for converter dimensioning of a given axis.
 */
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IMotorData4ConverterDimensioningFactory
{
    IMotorData4ConverterDimensioning GetMotorData4ConverterDimensioning(string axisId);
}
