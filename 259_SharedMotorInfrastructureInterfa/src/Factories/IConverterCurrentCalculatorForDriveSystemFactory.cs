/*
 * Declares a per-axis factory returning the converter dimensioning calculator for drive systems.
 */
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Motor.Infrastructure.Interfaces.Factories;

public interface IConverterCurrentCalculatorForDriveSystemFactory
{
    IConverterDimensioningCalculator GetConverterCurrentCalculator(string axisId);
}
