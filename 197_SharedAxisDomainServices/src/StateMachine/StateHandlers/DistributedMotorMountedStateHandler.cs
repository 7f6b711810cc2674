/*
 * When the requested installation is the distributed motor-mounted kind and the base's
 * InstallationHasBeenChanged check passes, resets the selection to a converter-duty motor with a
 * StandardDirect gearbox. The requested motor and gearbox are discarded, so a Servo request with
 * Without comes back as ThreePhaseConverterDuty with StandardDirect.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine.StateHandlers;

internal class DistributedMotorMountedStateHandler : StateHandlerBase
{
    public DistributedMotorMountedStateHandler(IFeatureToggleState featureToggleState)
        : base(featureToggleState)
    {
    }

    public override bool CanHandle(State current, State requested)
    {
        return InstallationHasBeenChanged(current, requested)
               && requested.SelectedInstallation == SelectedInstallation.SingleDistributedMotorMounted
            ;
    }

    public override ResultState Handle(State requested)
    {
        return _resultStateBuilder
            .CreateNew(requested)
            .WithMotor(SelectedMotorSolution.ThreePhaseConverterDuty)
            .WithGearbox(SelectedGearbox.StandardDirect)
            .Build();
    }
}
