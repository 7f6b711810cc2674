/*
 * Assembles a LoadValidator for one axis. Each collaborator is built for the same axis id and load
 * distribution: the mechanical system calculator, a motion profile calculator, the axis's
 * discretizer, an electrical braking ramp calculator and a mechanical system data provider. Radial
 * force data comes from the axis's mechanical system. All of these are handed to the validator in
 * one constructor call.
 */
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices;
using Shared.Load.DomainModel.MechanicalSystems.ExtendedChecks;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class LoadValidatorFactory : ILoadValidatorFactory
    {
        private readonly IReadOnlyProject _project;

        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;
        private readonly ILoadDiscretizerFactory _loadDiscretizerFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;

        public LoadValidatorFactory(
            IReadOnlyProject project,
            IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory,
            ILoadDiscretizerFactory loadDiscretizerFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory)
        {
            _project = project;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
            _loadDiscretizerFactory = loadDiscretizerFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
        }

        /// <summary>
        /// The load group is null for an unknown axis, and that null is passed as is to both
        /// FactoryHelper calls.
        /// </summary>
        public ILoadValidator Create(string axisId, Shared.Load.DomainModel.LoadDistribution loadDistribution)
        {
            var loadGroup = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup();

            var mechSysCalc = _mechanicalSystemCalculatorFactory.Create(axisId);
            var motionProfile = FactoryHelper.CreateMotionProfileCalculator(loadGroup, loadDistribution);
            // The discretizer factory resolves the axis again on its own, so it can choose either
            // a load-cycle or a mechanical-system discretizer.
            var discretizer = _loadDiscretizerFactory.Create(axisId, loadDistribution);
            var electricalBrakingRampCalculator = FactoryHelper.CreateElectricalBrakingRampCalculator(loadGroup, loadDistribution);
            var mechanicalSystemDataProvider = _mechanicalSystemDataFactory.GetMechanicalSystemDataProvider(axisId, loadDistribution);

            ExternalRadialForceData foundRadialForceData = null;
            // The null-conditional call leaves the result empty when the axis has no mechanical system.
            if(loadGroup != null) loadGroup.GetMechanicalSystem()?.TryGetRadialForceData(out foundRadialForceData);
            // A new default instance replaces missing radial force data, so the validator is never
            // handed null for it.
            var radialForceData = foundRadialForceData ?? new ExternalRadialForceData();

            return new LoadValidator(mechSysCalc, motionProfile, discretizer, electricalBrakingRampCalculator, mechanicalSystemDataProvider, radialForceData);
        }
    }
}
