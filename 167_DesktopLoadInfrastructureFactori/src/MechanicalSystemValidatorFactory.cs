using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices.Interfaces;
using Shared.Load.DomainServices.MotionProfile;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    /// <summary>
    /// Builds the validator of an axis's mechanical system from its mechanical system calculator and the
    /// internal motion profile and braking ramp calculators of its load group.
    /// </summary>
    public class MechanicalSystemValidatorFactory : IMechanicalSystemValidatorFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly IMechanicalSystemCalculatorFactory _mechanicalSystemCalculatorFactory;

        public MechanicalSystemValidatorFactory(IReadOnlyProject project, IMechanicalSystemCalculatorFactory mechanicalSystemCalculatorFactory)
        {
            _project = project;
            _mechanicalSystemCalculatorFactory = mechanicalSystemCalculatorFactory;
        }

        public IMechanicalSystemValidator Create(string axisId, LoadDistribution loadDistribution)
        {
            var loadGroup = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup();
            return new MechanicalSystemValidator(_mechanicalSystemCalculatorFactory.Create(axisId),
                FactoryHelper.CreateMotionProfileCalculator(loadGroup, loadDistribution),
                FactoryHelper.CreateElectricalBrakingRampCalculator(loadGroup, loadDistribution));
        }
    }
}
