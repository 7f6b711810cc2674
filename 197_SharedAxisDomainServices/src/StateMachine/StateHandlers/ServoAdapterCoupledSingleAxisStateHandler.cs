/*
 * Matches a coupled single axis request with a non-alien motor and a StandardAdapter gearbox, and
 * returns Servo with StandardAdapter, replacing whatever motor was requested. In StateMachine it
 * comes after ServoCoupledSingleAxisStateHandler, whose condition also accepts StandardAdapter, so
 * it is reached only when that earlier handler is not picked.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class ServoAdapterCoupledSingleAxisStateHandler : StateHandlerBase
{
    public ServoAdapterCoupledSingleAxisStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return requested.SelectedInstallation == SelectedInstallation.CoupledSingleAxis &&
               requested.SelectedMotorSolution != SelectedMotorSolution.Alien &&
               requested.SelectedGearbox == SelectedGearbox.StandardAdapter;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.Servo)
            .WithGearbox(SelectedGearbox.StandardAdapter)
            .Build();
    }
}
