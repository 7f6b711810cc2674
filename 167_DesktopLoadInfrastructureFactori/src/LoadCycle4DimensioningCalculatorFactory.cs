/*
 * Builds the load cycle dimensioning calculator for an axis by combining a load discretizer and a
 * mechanical system data provider. Both are obtained from injected factories for the same axis and
 * load distribution.
 */
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices;
using Shared.Load.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class LoadCycle4DimensioningCalculatorFactory : ILoadCycle4DimensioningCalculatorFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly ILoadDiscretizerFactory _loadDiscretizerFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;

        public LoadCycle4DimensioningCalculatorFactory(IReadOnlyProject project, ILoadDiscretizerFactory loadDiscretizerFactory, IMechanicalSystemDataFactory mechanicalSystemDataFactory)
        {
            _project = project;
            _loadDiscretizerFactory = loadDiscretizerFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
        }

        public ILoadCycle4DimensioningCalculator Create(string axisId)
        {
            // Null when the axis or its load distribution settings are missing. It is still passed
            // to both factories, which therefore receive the same value, null included.
            var loadDistribution = _project.GetAxis(axisId)?.GetLoadDistributionSettings()?.GetLoadDistribution();
            var loadDiscretizer = _loadDiscretizerFactory.Create(axisId, loadDistribution);
            var mechanicalSystemDataProvider = _mechanicalSystemDataFactory.GetMechanicalSystemDataProvider(axisId, loadDistribution);
            return new LoadCycle4DimensioningCalculator(loadDiscretizer, mechanicalSystemDataProvider);
        }
    }
}
