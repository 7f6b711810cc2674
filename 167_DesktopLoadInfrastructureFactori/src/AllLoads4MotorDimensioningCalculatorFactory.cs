/*
 * Builds the calculator that combines all loads of one axis for motor dimensioning. It uses a load
 * characteristic calculator and a load validator obtained from the injected factories. The project
 * is read at call time, so each Create call reflects the axis's current load group.
 */
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel;
using Shared.Load.DomainServices;
using Shared.Load.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.Infrastructure.Factories
{
    public class AllLoads4MotorDimensioningCalculatorFactory : IAllLoads4MotorDimensioningCalculatorFactory
    {
        private readonly IReadOnlyProject _project;
        private readonly ILoadCharacteristicCalculatorFactory _loadCharacteristicCalculator;
        private readonly ILoadValidatorFactory _loadValidatorFactory;

        public AllLoads4MotorDimensioningCalculatorFactory(IReadOnlyProject project,
                                                           ILoadCharacteristicCalculatorFactory loadCharacteristicCalculator,
                                                           ILoadValidatorFactory loadValidatorFactory)
        {
            _project = project;
            _loadCharacteristicCalculator = loadCharacteristicCalculator;
            _loadValidatorFactory = loadValidatorFactory;
        }

        public IAllLoads4MotorDimensioningCalculator Create(string axisId, LoadDistribution loadDistribution)
        {
            // Null when the project returns no axis for the id or when the axis has no load group.
            var loadGroup = _project.GetAxis(axisId)?.GetLoadAdapter().GetLoadGroup();
            if (loadGroup is null)
            {
                // With no load group, neither sub-factory is called and the calculator receives
                // two nulls.
                return new AllLoads4MotorDimensioningCalculator(null, null);
            }

            ILoadCharacteristicCalculator lccLoadCharacteristicCalculator = null;
            // The characteristic calculator is created only when the group has the
            // load-characteristics load type. Otherwise it stays null, while the validator is
            // still created.
            if (loadGroup.HasLoadCharacteristicsLoadType())
            {
                lccLoadCharacteristicCalculator = _loadCharacteristicCalculator.Create(axisId);
            }
            var loadValidator = _loadValidatorFactory.Create(axisId, loadDistribution);
            return new AllLoads4MotorDimensioningCalculator(lccLoadCharacteristicCalculator, loadValidator);
        }
    }
}
