/*
 * Creates a DcLinkVoltageCalculator for an axis from its supply voltage and its permanently
 * divergent supply voltage.
 */
using Shared.Axis.DomainServices;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public class DcLinkVoltageCalculatorFactory : IDcLinkVoltageCalculatorFactory
    {
        private readonly IReadOnlyProject _project;

        public DcLinkVoltageCalculatorFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        public IDcLinkVoltageCalculator GetCalculator(string axisId)
        {
            IReadOnlyAxis axis = _project.GetAxis(axisId);
            // An unknown axis id still yields a calculator, with both voltages set to 0.
            // AxisVoltageCalculatorFactory returns null instead.
            double supplyVoltage = axis?.GetPortfolioSettings().GetStandardVoltageOfSupplySystem().Value ?? 0;
            double underVoltage = axis?.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value ?? 0;
            return new DcLinkVoltageCalculator(supplyVoltage, underVoltage);
        }
    }
}
