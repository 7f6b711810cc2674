/*
 * Turns the checked and enabled state of a view model's portfolio selection tiles into the domain
 * State and EnabledTiles objects. ToStateMachineState asks one resolver per category
 * (installation, motor, gearbox) plus GetLineModule. Each resolver tests group tiles in a fixed
 * priority order and hands over to a sub-resolver for that group's child tiles. The view model is
 * only read. If no group tile in a category is checked, the conversion throws
 * InvalidOperationException.
 */
namespace Desktop.Axis.UI.Backend.StateMachineBackend;

using Shared.Axis.DomainModel.PortfolioStateMachine;
using System;

internal static class UiToStateExtensions
{
    /// <summary>
    /// Object initializer members are evaluated in the order written, so when several categories
    /// have nothing checked, the installation error is the one raised. Example: MultiAxis,
    /// MotorServo and GearboxPlanetary checked with no line module tile gives Multi, Servo,
    /// Planetary and LineModule.Active.
    /// </summary>
    public static State ToStateMachineState(this IStateMachineViewModel stateMachineVm)
    {
        return new State
        {
            SelectedInstallation = GetSelectedInstallation(stateMachineVm),
            SelectedMotorSolution = GetSelectedMotor(stateMachineVm),
            SelectedGearbox = GetSelectedGearbox(stateMachineVm),
            SelectedLineModule = stateMachineVm.GetLineModule(),
        };
    }

    /// <summary>
    /// Reads the IsEnabled flags of the individual tiles plus CoupledSingleAxis and MultiAxis. The
    /// group tiles SingleAxis, SingleWallMounted, MotorThreePhase, MotorSpindle, MotorTorque and
    /// GearboxStandard are not read here, so those EnabledTiles members stay as EnabledTiles
    /// initializes them.
    /// </summary>
    public static EnabledTiles GetEnabledTiles(this IStateMachineViewModel stateMachineVm)
    {
        return new EnabledTiles
        {
            SingleCabinet = stateMachineVm.SingleCabinet.IsEnabled,
            SingleMotorMounted = stateMachineVm.SingleMotorMounted.IsEnabled,
            SingleWallMountedSystem = stateMachineVm.SingleWallMountedSystem.IsEnabled,
            SingleWallMountedDistributed = stateMachineVm.SingleWallMountedDistributed.IsEnabled,
            CoupledSingleAxis = stateMachineVm.CoupledSingleAxis.IsEnabled,
            MultiAxis = stateMachineVm.MultiAxis.IsEnabled,

            MotorMainsAtConverter = stateMachineVm.MotorMainsAtConverter.IsEnabled,
            MotorConverterDuty = stateMachineVm.MotorConverterDuty.IsEnabled,
            MotorServo = stateMachineVm.MotorServo.IsEnabled,
            MotorSpindleCompact = stateMachineVm.MotorSpindleCompact.IsEnabled,
            MotorSpindleBuiltin = stateMachineVm.MotorSpindleBuiltin.IsEnabled,
            MotorTorqueBuiltin = stateMachineVm.MotorTorqueBuiltin.IsEnabled,
            MotorTorqueComplete = stateMachineVm.MotorTorqueComplete.IsEnabled,
            MotorLinear = stateMachineVm.MotorLinear.IsEnabled,

            GearboxNo = stateMachineVm.GearboxNo.IsEnabled,
            GearboxStandardDirect = stateMachineVm.GearboxStandardDirect.IsEnabled,
            GearboxStandardAdapter = stateMachineVm.GearboxStandardAdapter.IsEnabled,
            GearboxPlanetary = stateMachineVm.GearboxPlanetary.IsEnabled,

            MotorAlien = stateMachineVm.MotorAlien.IsEnabled
        };
    }

    /// <summary>
    /// Tests the line module tiles in the order Active, Smart, Basic, so if more than one is
    /// checked the earliest wins. With none of them checked, a checked MultiAxis still yields
    /// Active. Any other selection, such as a single axis, yields Irrelevant.
    /// </summary>
    public static Shared.Common.DomainModel.Commons.Enums.LineModule GetLineModule(this IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.MultiAlm.IsChecked)
        {
            return Shared.Common.DomainModel.Commons.Enums.LineModule.Active;
        }

        if (stateMachineVm.MultiSlm.IsChecked)
        {
            return Shared.Common.DomainModel.Commons.Enums.LineModule.Smart;
        }

        if (stateMachineVm.MultiBlm.IsChecked)
        {
            return Shared.Common.DomainModel.Commons.Enums.LineModule.Basic;
        }

        if (stateMachineVm.MultiAxis.IsChecked)
        {
            return Shared.Common.DomainModel.Commons.Enums.LineModule.Active;
        }

        return Shared.Common.DomainModel.Commons.Enums.LineModule.Irrelevant;
    }

    /// <summary>
    /// Group priority is MultiAxis, then CoupledSingleAxis, then any single axis tile. A checked
    /// child such as SingleCabinet is enough even when SingleAxis itself is unchecked. If nothing
    /// matches, this throws and aborts ToStateMachineState.
    /// </summary>
    private static SelectedInstallation GetSelectedInstallation(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.MultiAxis.IsChecked)
        {
            return SelectedInstallation.Multi;
        }
        else if (stateMachineVm.CoupledSingleAxis.IsChecked)
        {
            return SelectedInstallation.CoupledSingleAxis;
        }
        else if (stateMachineVm.SingleAxis.IsChecked || stateMachineVm.SingleWallMounted.IsChecked ||
                 stateMachineVm.SingleMotorMounted.IsChecked || stateMachineVm.SingleCabinet.IsChecked)
        {
            return GetSingleAxisSelectedInstallation(stateMachineVm);
        }

        throw new InvalidOperationException("Can't map installation to state");
    }

    /// <summary>
    /// Child tiles are tested in the order cabinet, motor mounted, wall mounted. When only the
    /// SingleAxis group tile is checked, none of them match and the result falls back to
    /// SingleCabinet.
    /// </summary>
    private static SelectedInstallation GetSingleAxisSelectedInstallation(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.SingleCabinet.IsChecked)
        {
            return SelectedInstallation.SingleCabinet;
        }
        else if (stateMachineVm.SingleMotorMounted.IsChecked)
        {
            return SelectedInstallation.SingleDistributedMotorMounted;
        }
        else if (stateMachineVm.SingleWallMounted.IsChecked)
        {
            return GetSingleWallMountedInstallation(stateMachineVm);
        }

        return SelectedInstallation.SingleCabinet;
    }

    /// <summary>
    /// Distributed is tested before System. With only the SingleWallMounted group tile checked, the
    /// result is SingleDistributedWallMountedSystem.
    /// </summary>
    private static SelectedInstallation GetSingleWallMountedInstallation(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.SingleWallMountedDistributed.IsChecked)
        {
            return SelectedInstallation.SingleDistributedWallMountedModular;
        }
        else if (stateMachineVm.SingleWallMountedSystem.IsChecked)
        {
            return SelectedInstallation.SingleDistributedWallMountedSystem;
        }

        return SelectedInstallation.SingleDistributedWallMountedSystem;
    }

    /// <summary>
    /// Group tiles are tested in the order three-phase, servo, spindle, torque, linear, alien, and
    /// the first checked one decides. The three-phase, spindle and torque child resolvers never
    /// throw, so an error arises only when no motor group tile is checked.
    /// </summary>
    private static SelectedMotorSolution GetSelectedMotor(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.MotorThreePhase.IsChecked)
        {
            return GetSelectedThreePhaseMotor(stateMachineVm);
        }
        else if (stateMachineVm.MotorServo.IsChecked)
        {
            return SelectedMotorSolution.Servo;
        }
        else if (stateMachineVm.MotorSpindle.IsChecked)
        {
            return GetSelectedSpindleMotor(stateMachineVm);
        }
        else if (stateMachineVm.MotorTorque.IsChecked)
        {
            return GetSelectedTorqueMotor(stateMachineVm);
        }
        else if (stateMachineVm.MotorLinear.IsChecked)
        {
            return SelectedMotorSolution.Linear;
        }
        else if (stateMachineVm.MotorAlien.IsChecked)
        {
            return SelectedMotorSolution.Alien;
        }

        throw new InvalidOperationException("Can't map motor to state");
    }

    /// <summary>
    /// Builtin is tested before Complete. With only the MotorTorque group tile checked, the result
    /// is TorqueComplete.
    /// </summary>
    private static SelectedMotorSolution GetSelectedTorqueMotor(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.MotorTorqueBuiltin.IsChecked)
        {
            return SelectedMotorSolution.TorqueBuiltin;
        }
        else if (stateMachineVm.MotorTorqueComplete.IsChecked)
        {
            return SelectedMotorSolution.TorqueComplete;
        }

        return SelectedMotorSolution.TorqueComplete;
    }

    /// <summary>
    /// A checked MotorSpindleCompact maps to SelectedMotorSolution.SpindleComplete, which is also
    /// the result when no spindle child is checked. Only MotorSpindleBuiltin gives SpindleBuiltin.
    /// </summary>
    private static SelectedMotorSolution GetSelectedSpindleMotor(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.MotorSpindleBuiltin.IsChecked)
        {
            return SelectedMotorSolution.SpindleBuiltin;
        }
        else if (stateMachineVm.MotorSpindleCompact.IsChecked)
        {
            return SelectedMotorSolution.SpindleComplete;
        }

        return SelectedMotorSolution.SpindleComplete;
    }

    /// <summary>
    /// ConverterDuty is tested before MainsAtConverter. With no child checked, the result is
    /// ThreePhaseMainsMotor.
    /// </summary>
    private static SelectedMotorSolution GetSelectedThreePhaseMotor(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.MotorConverterDuty.IsChecked)
        {
            return SelectedMotorSolution.ThreePhaseConverterDuty;
        }

        else if (stateMachineVm.MotorMainsAtConverter.IsChecked)
        {
            return SelectedMotorSolution.ThreePhaseMainsMotor;
        }

        return SelectedMotorSolution.ThreePhaseMainsMotor;
    }

    /// <summary>
    /// GearboxNo is tested first, so it takes precedence over any checked standard or planetary
    /// tile. If no gearbox tile is checked, this throws.
    /// </summary>
    private static SelectedGearbox GetSelectedGearbox(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.GearboxNo.IsChecked)
        {
            return SelectedGearbox.Without;
        }
        else if (stateMachineVm.GearboxStandard.IsChecked)
        {
            return GetStandardGearbox(stateMachineVm);
        }
        else if (stateMachineVm.GearboxPlanetary.IsChecked)
        {
            return SelectedGearbox.Planetary;
        }

        throw new InvalidOperationException("Can't map gearbox to state");
    }

    /// <summary>
    /// Direct is tested before Adapter. With only the GearboxStandard group tile checked, the
    /// result is StandardDirect.
    /// </summary>
    private static SelectedGearbox GetStandardGearbox(IStateMachineViewModel stateMachineVm)
    {
        if (stateMachineVm.GearboxStandardDirect.IsChecked)
        {
            return SelectedGearbox.StandardDirect;
        }
        else if (stateMachineVm.GearboxStandardAdapter.IsChecked)
        {
            return SelectedGearbox.StandardAdapter;
        }

        return SelectedGearbox.StandardDirect;
    }
}
