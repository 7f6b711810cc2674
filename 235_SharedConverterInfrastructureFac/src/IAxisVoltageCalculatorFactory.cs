/*
 * Factory contract that builds an IAxisVoltageCalculator for one axis, given its id.
 */
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.Infrastructure.Factories.Interfaces;

public interface IAxisVoltageCalculatorFactory
{
    IAxisVoltageCalculator Create(string axisId);
}
