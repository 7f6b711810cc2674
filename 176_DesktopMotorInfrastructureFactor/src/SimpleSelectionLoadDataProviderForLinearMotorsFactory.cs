/*
 * Creates simple-selection load data providers for linear motors. Each provider pairs the injected
 * all-loads-at-stage factory with a set of load factors, taken either from the motor on a project
 * axis or directly from the caller.
 */
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class SimpleSelectionLoadDataProviderForLinearMotorsFactory : ISimpleSelectionLoadDataProviderForLinearMotorsFactory
    {
        private readonly IReadOnlyProject _project;
        private IAllLoadsAtStageFactory AllLoadsAtStageFactory { get; }

        public SimpleSelectionLoadDataProviderForLinearMotorsFactory(IReadOnlyProject project, IAllLoadsAtStageFactory allLoadsAtStageFactory)
        {
            _project = project;
            AllLoadsAtStageFactory = allLoadsAtStageFactory;
        }

        public ISimpleSelectionLoadDataProviderForLinearMotors Create(string axisId)
        {
            // If the axis has no motor, or the motor returns no factors, a freshly constructed
            // LoadFactorsForSimpleSelection is used, so this overload never passes null factors to
            // the provider.
            LoadFactorsForSimpleSelection loadFactorsForSimpleSelection = _project.GetAxis(axisId).GetMotor()?.GetLoadFactorsForSimpleSelection() ?? new LoadFactorsForSimpleSelection();

            return new SimpleSelectionLoadDataProviderForLinearMotors(AllLoadsAtStageFactory, loadFactorsForSimpleSelection);
        }

        /// <summary>
        /// Skips the project entirely; the given factors are passed on unchanged.
        /// </summary>
        public ISimpleSelectionLoadDataProviderForLinearMotors Create(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection)
        {
            return new SimpleSelectionLoadDataProviderForLinearMotors(AllLoadsAtStageFactory, loadFactorsForSimpleSelection);
        }
    }
}
