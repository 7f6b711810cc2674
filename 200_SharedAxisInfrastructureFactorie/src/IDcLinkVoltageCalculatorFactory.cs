/*
 * Contract implemented by DcLinkVoltageCalculatorFactory, which yields a calculator even for
 * unknown axis ids.
 */
using Shared.Axis.DomainServices.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public interface IDcLinkVoltageCalculatorFactory
    {
        IDcLinkVoltageCalculator GetCalculator(string axisId);
    }
}
