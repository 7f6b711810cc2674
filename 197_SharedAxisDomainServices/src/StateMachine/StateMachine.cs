/*
 * Resolves a requested configuration change by choosing one rule from an ordered list of handlers
 * and letting that rule rewrite the requested state into a ResultState. The constructor builds the
 * list once and shares one IFeatureToggleState with every handler. AvoidDeadEnds then scans the
 * list on each call, so the order of the entries decides which rule wins when several match.
 */
using System.Linq;
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Axis.DomainServices.StateMachine.StateHandlers;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.DomainServices.StateMachine;

public class StateMachine : IStateMachine
{
    private readonly IFeatureToggleState _featureToggleState;

    /// <summary>
    /// COLAB-15496: Please maintain the following order the StateHandlers are called 
    /// </summary>
    private StateHandlerBase[] _handlers;

    public StateMachine(IFeatureToggleState featureToggleState)
    {
        _featureToggleState = featureToggleState;
        SetupDefaultStateHandlers();
    }

    /// <summary>
    /// Here we defines different rules and each one is defined in the specific StateHandlerX
    /// </summary>
    private void SetupDefaultStateHandlers()
    {
        // Order matters because AvoidDeadEnds takes the first enabled match. For example, current
        // SingleCabinet with requested SingleDistributedWallMountedSystem and Alien matches the
        // Alien from-cabinet handler ahead of the general one, which would set
        // ThreePhaseMainsMotor, unless StateFromProjectHandler matches first.
        _handlers = new StateHandlerBase[]
        {
            new StateFromProjectHandler(_featureToggleState),
            new DistributedWallMountedSystemAlienFromCentralCabinetStateHandler(_featureToggleState),
            new DistributedWallMountedSystemThreePhaseConverterFromCentralCabinetStateHandler(_featureToggleState),
            new DistributedWallMountedSystemFromCentralCabinetStateHandler(_featureToggleState),
            new DistributedMotorMountedStateHandler(_featureToggleState),
            new DistributedWallMountedSystemStateHandler(_featureToggleState),
            new DistributedWallMountedModularStateHandler(_featureToggleState),
            new WallMountedModularLineMotorStateHandler(_featureToggleState),
            new WallMountedModularConverterMotorStateHandler(_featureToggleState),
            new CentralCabinetMultiConverterMotorStateHandler(_featureToggleState),
            new CentralCabinetMultiLineMotorStateHandler(_featureToggleState),
            new CentralCabinetMultiServoMotorStateHandler(_featureToggleState),
            new CentralCabinetSpindleMotorStateHandler(_featureToggleState),
            new CentralCabinetMultiTorqueMotorStateHandler(_featureToggleState),
            new CentralCabinetMultiLinearMotorStateHandler(_featureToggleState),
            new ServoStandardDirectCoupledSingleAxisStateHandler(_featureToggleState),
            new ServoCoupledSingleAxisStateHandler(_featureToggleState),
            new ServoAdapterCoupledSingleAxisStateHandler(_featureToggleState),
            new AlienCoupledSingleAxisStateHandler(_featureToggleState),
            new MultiAxisSpindleMotorStateHandler(_featureToggleState),
            new AlienMotorFromDistributedWallMountedModularToSingleAxisStateHandler(_featureToggleState),
            new AlienMotorStateHandler(_featureToggleState),
            new AlienMotorFromDistributedWallMountedModularToMultiOrCabinetAxisStateHandler(_featureToggleState),
            new FromAlienMotorCoupledSingleAxisStateHandler(_featureToggleState)
        };
    }

    public ResultState AvoidDeadEnds(State current, State requested, EnabledTiles currentEnabledTiles, AxisModifiers modifiers)
    {
        // CanHandle is checked before IsEnabled for each handler, and a matching but disabled
        // handler is skipped so that a later one can still apply.
        var handler = _handlers.FirstOrDefault(x => x.CanHandle(current, requested) && x.IsEnabled());
        if (handler is not null)
        {
            var resultState = handler.Handle(requested);
            // For an axis where both IsUnderMultiAxis and IsCuaAxis are set, the chosen result has
            // its coupled-single-axis and multi-axis tiles turned off. This happens only when a
            // handler matched.
            if (modifiers.IsUnderMultiAxis && modifiers.IsCuaAxis)
            {
                resultState.EnabledTiles.CoupledSingleAxis = false;
                resultState.EnabledTiles.MultiAxis = false;
            }

            return resultState;
        }

        // When no enabled handler matched, the requested state is returned as it is, with the
        // caller's current tiles, and the modifiers are not applied.
        return new ResultState(requested, currentEnabledTiles);
    }
}
