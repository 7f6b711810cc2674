/*
 * Writes domain data back into the portfolio selection tiles of a view model, the reverse
 * direction of UiToStateExtensions. UpdateFromProject derives every tile's IsChecked from a
 * ResultPortfolioState, and SetEnabledTiles copies each IsEnabled flag from an EnabledTiles
 * object. Neither method reads the view model's current tile values; each assignment overwrites
 * what was there.
 */
namespace Desktop.Axis.UI.Backend.StateMachineBackend;

using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Portfolio;

public static class UiUpdateExtensions
{
    /// <summary>
    /// Each tile is set from an equality test, so non-matching tiles are explicitly unchecked and a
    /// group tile is checked whenever one of its children is. Example: Installation
    /// DecentralDistributedSingleAxis with Mounting WallMounted checks SingleWallMounted and
    /// SingleWallMountedDistributed and unchecks SingleWallMountedSystem and SingleMotorMounted.
    /// Reading that back through ToStateMachineState gives SingleDistributedWallMountedModular.
    /// </summary>
    public static void UpdateFromProject(this IStateMachineViewModel vM, ResultPortfolioState portfolioState)
    {
        // All IsChecked writes happen while this flag is false, and it is set back to true only at
        // the end. If any assignment in between throws, for example when Gearbox is null, the flag
        // stays false.
        vM.TileChangeCanBeFired = false;
        vM.SingleAxis.IsChecked = portfolioState.AxisDriveType == AxisDriveType.SingleAxis;
        vM.CoupledSingleAxis.IsChecked = portfolioState.AxisDriveType == AxisDriveType.CoupledSingleAxis;
        vM.MultiAxis.IsChecked = portfolioState.AxisDriveType == AxisDriveType.MultiAxis;
        vM.MultiAlm.IsChecked = portfolioState.LineModule == LineModule.Active;
        vM.MultiBlm.IsChecked = portfolioState.LineModule == LineModule.Basic;
        vM.MultiSlm.IsChecked = portfolioState.LineModule == LineModule.Smart;

        vM.SingleCabinet.IsChecked = portfolioState.Installation == PortfolioInstallation.CentralCabinetMounted;
        vM.SingleMotorMounted.IsChecked = portfolioState.Installation == PortfolioInstallation.DecentralDistributedSingleAxis &&
                                        portfolioState.Mounting == PortfolioFcMounting.MotorMountedSystem;
        vM.SingleWallMounted.IsChecked = portfolioState.Installation == PortfolioInstallation.DecentralDistributedSingleAxis &&
                                        (portfolioState.Mounting == PortfolioFcMounting.WallMountedSystem ||
                                         portfolioState.Mounting == PortfolioFcMounting.WallMounted);
        vM.SingleWallMountedDistributed.IsChecked = portfolioState.Installation == PortfolioInstallation.DecentralDistributedSingleAxis &&
                                        portfolioState.Mounting == PortfolioFcMounting.WallMounted;
        vM.SingleWallMountedSystem.IsChecked = portfolioState.Installation == PortfolioInstallation.DecentralDistributedSingleAxis &&
                                        portfolioState.Mounting == PortfolioFcMounting.WallMountedSystem;

        // MotorThreePhase, MotorSpindle and MotorTorque are group tiles, each checked for either
        // of its two motor solutions. For SpindleCompact, both MotorSpindle and
        // MotorSpindleCompact are checked, which ToStateMachineState later maps to
        // SpindleComplete.
        vM.MotorThreePhase.IsChecked = portfolioState.MotorSolution == MotorSolution.MainsMotorAtConverter ||
                                    portfolioState.MotorSolution == MotorSolution.ConverterDutyMotor;
        vM.MotorMainsAtConverter.IsChecked = portfolioState.MotorSolution == MotorSolution.MainsMotorAtConverter;
        vM.MotorConverterDuty.IsChecked = portfolioState.MotorSolution == MotorSolution.ConverterDutyMotor;
        vM.MotorServo.IsChecked = portfolioState.MotorSolution == MotorSolution.Servo;
        vM.MotorSpindle.IsChecked = portfolioState.MotorSolution == MotorSolution.SpindleCompact ||
                                    portfolioState.MotorSolution == MotorSolution.SpindleBuiltIn;
        vM.MotorSpindleCompact.IsChecked = portfolioState.MotorSolution == MotorSolution.SpindleCompact;
        vM.MotorSpindleBuiltin.IsChecked = portfolioState.MotorSolution == MotorSolution.SpindleBuiltIn;

        vM.MotorTorque.IsChecked = portfolioState.MotorSolution == MotorSolution.TorqueBuiltin ||
                                    portfolioState.MotorSolution == MotorSolution.TorqueComplete;
        vM.MotorTorqueBuiltin.IsChecked = portfolioState.MotorSolution == MotorSolution.TorqueBuiltin;
        vM.MotorTorqueComplete.IsChecked = portfolioState.MotorSolution == MotorSolution.TorqueComplete;

        vM.MotorLinear.IsChecked = portfolioState.MotorSolution == MotorSolution.Linear;

        vM.MotorAlien.IsChecked = portfolioState.MotorSolution == MotorSolution.Alien;

        // A disabled gearbox checks only GearboxNo. An enabled Standard gearbox checks
        // GearboxStandard plus the child matching its Coupling: Direct, or Flange on the adapter
        // tile. Any other coupling leaves both children unchecked, which ToStateMachineState reads
        // as StandardDirect.
        vM.GearboxNo.IsChecked = !portfolioState.Gearbox.IsEnabled;
        vM.GearboxStandard.IsChecked = portfolioState.Gearbox.IsEnabled && portfolioState.Gearbox.GearboxCategory == GearboxCategory.Standard;
        vM.GearboxStandardDirect.IsChecked = portfolioState.Gearbox.IsEnabled && portfolioState.Gearbox.GearboxCategory == GearboxCategory.Standard &&
                                    portfolioState.Gearbox.Coupling == GearboxCoupling.Direct;
        vM.GearboxStandardAdapter.IsChecked = portfolioState.Gearbox.IsEnabled && portfolioState.Gearbox.GearboxCategory == GearboxCategory.Standard &&
                                    portfolioState.Gearbox.Coupling == GearboxCoupling.Flange;
        vM.GearboxPlanetary.IsChecked = portfolioState.Gearbox.IsEnabled &&
                                    portfolioState.Gearbox.GearboxCategory == GearboxCategory.Planetary;



        vM.TileChangeCanBeFired = true;
    }

    /// <summary>
    /// Copies every flag, including the group tiles SingleAxis, SingleWallMounted, MotorThreePhase,
    /// MotorSpindle, MotorTorque and GearboxStandard, which GetEnabledTiles does not read back.
    /// Unlike UpdateFromProject, this method does not touch TileChangeCanBeFired.
    /// </summary>
    public static void SetEnabledTiles(this IStateMachineViewModel vM, EnabledTiles enabledTiles)
    {
        vM.SingleAxis.IsEnabled = enabledTiles.SingleAxis;
        vM.SingleCabinet.IsEnabled = enabledTiles.SingleCabinet;
        vM.SingleMotorMounted.IsEnabled = enabledTiles.SingleMotorMounted;
        vM.SingleWallMounted.IsEnabled = enabledTiles.SingleWallMounted;
        vM.SingleWallMountedSystem.IsEnabled = enabledTiles.SingleWallMountedSystem;
        vM.SingleWallMountedDistributed.IsEnabled = enabledTiles.SingleWallMountedDistributed;
        vM.CoupledSingleAxis.IsEnabled = enabledTiles.CoupledSingleAxis;
        vM.MultiAxis.IsEnabled = enabledTiles.MultiAxis;

        vM.MotorThreePhase.IsEnabled = enabledTiles.MotorThreePhase;
        vM.MotorMainsAtConverter.IsEnabled = enabledTiles.MotorMainsAtConverter;
        vM.MotorConverterDuty.IsEnabled = enabledTiles.MotorConverterDuty;
        vM.MotorServo.IsEnabled = enabledTiles.MotorServo;
        vM.MotorSpindle.IsEnabled = enabledTiles.MotorSpindle;
        vM.MotorSpindleCompact.IsEnabled = enabledTiles.MotorSpindleCompact;
        vM.MotorSpindleBuiltin.IsEnabled = enabledTiles.MotorSpindleBuiltin;
        vM.MotorTorque.IsEnabled = enabledTiles.MotorTorque;
        vM.MotorTorqueComplete.IsEnabled = enabledTiles.MotorTorqueComplete;
        vM.MotorTorqueBuiltin.IsEnabled = enabledTiles.MotorTorqueBuiltin;
        vM.MotorLinear.IsEnabled = enabledTiles.MotorLinear;
        vM.MotorAlien.IsEnabled = enabledTiles.MotorAlien;

        vM.GearboxNo.IsEnabled = enabledTiles.GearboxNo;
        vM.GearboxStandard.IsEnabled = enabledTiles.GearboxStandard;
        vM.GearboxStandardDirect.IsEnabled = enabledTiles.GearboxStandardDirect;
        vM.GearboxStandardAdapter.IsEnabled = enabledTiles.GearboxStandardAdapter;
        vM.GearboxPlanetary.IsEnabled = enabledTiles.GearboxPlanetary;
    }
}
