using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Load.DomainServices.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    /// <summary>
    /// Builds the radial force calculator of an axis from the radial force data of its mechanical
    /// system and a discretizer for the axis's own load distribution.
    /// </summary>
    public class RadialForceCalculatorFactory : IRadialForceCalculatorFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly ILoadDiscretizerFactory _loadDiscretizerFactory;

        public RadialForceCalculatorFactory(IReadOnlyProject project, ILoadDiscretizerFactory loadDiscretizerFactory)
        {
            _project = project;
            _loadDiscretizerFactory = loadDiscretizerFactory;
        }

        public IRadialForceCalculator Create(string axisId)
        {
            var axis = _project.GetAxis(axisId);
            var loadDistribution = axis?.GetLoadDistributionSettings()?.GetLoadDistribution();

            // As in LoadValidatorFactory: empty radial force data unless the mechanical system holds some.
            var radialForceData = new ExternalRadialForceData();
            axis?.GetLoadAdapter().GetLoadGroup()?.GetMechanicalSystem()?.TryGetRadialForceData(out radialForceData);

            return new Shared.Load.DomainServices.MechanicalSystems.RadialForceCalculator(
                _loadDiscretizerFactory.Create(axisId, loadDistribution), radialForceData);
        }
    }
}
