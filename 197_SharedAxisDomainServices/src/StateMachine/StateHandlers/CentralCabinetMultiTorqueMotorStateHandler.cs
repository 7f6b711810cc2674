/*
 * Handles requests for either torque motor variant, TorqueComplete or TorqueBuiltin, in a single
 * cabinet or multi-axis installation, and sets the gearbox to Without.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class CentralCabinetMultiTorqueMotorStateHandler : StateHandlerBase
{
    public CentralCabinetMultiTorqueMotorStateHandler(IFeatureToggleState featureToggleState) : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return (requested.SelectedInstallation == SelectedInstallation.SingleCabinet
               || requested.SelectedInstallation == SelectedInstallation.Multi)
               && (requested.SelectedMotorSolution == SelectedMotorSolution.TorqueComplete 
                   || requested.SelectedMotorSolution == SelectedMotorSolution.TorqueBuiltin);
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(requested.SelectedMotorSolution)
            .WithGearbox(SelectedGearbox.Without)
            .Build();
    }
}
