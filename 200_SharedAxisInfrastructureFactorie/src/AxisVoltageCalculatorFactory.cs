/*
 * Builds an AxisVoltageCalculator for one axis by copying its portfolio settings: supply voltage,
 * permanently divergent supply voltage, regulation mode, line module type and short-term
 * fluctuation percent. An unknown axis id gives null.
 */
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    public class AxisVoltageCalculatorFactory : IAxisVoltageCalculatorFactory
    {
        private readonly IReadOnlyProject _project;

        public AxisVoltageCalculatorFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        public IAxisVoltageCalculator Create(string axisId)
        {
            var axis = _project.GetAxis(axisId);
            // Callers must check the result for null, because a missing axis produces no
            // calculator at all.
            if (axis is null)
                return null;

            // Every calculator input comes from this one settings object, so they all reflect the
            // same portfolio selection.
            var portfolioSettings = axis.GetPortfolioSettings();
            return new AxisVoltageCalculator
            {
                SupplyVoltage = portfolioSettings.GetStandardVoltageOfSupplySystem().Value,
                UnderVoltage = portfolioSettings.GetPermanentlyDivergentSupplyVoltage().Value,
                RegulationMode = portfolioSettings.GetAlmRegulationMode(),
                LineModuleType = portfolioSettings.GetPortfolioLineModule(),
                FluctuationPercent = portfolioSettings.GetShortTermFluctationPercent()
            };
        }
    }
}
