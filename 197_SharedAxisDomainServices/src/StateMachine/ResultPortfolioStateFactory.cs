/*
 * Turns a ResultState's selected installation, motor solution and gearbox into the portfolio
 * settings of a ResultPortfolioState; the line module is passed through as given. Each value goes
 * through its own switch expression, and an enum value that isn't listed throws
 * InvalidOperationException. The installation alone feeds three outputs: drive type, installation
 * and mounting. StateFactory reads these same portfolio values back into selections, so a case
 * added here needs its reverse there.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Portfolio;

namespace Shared.Axis.DomainServices.StateMachine
{
    public class ResultPortfolioStateFactory : IResultPortfolioStateFactory
    {
        /// <summary>
        /// Static entry point for callers that don't use the interface. The instance Create only
        /// forwards here, so both give the same result.
        /// </summary>
        public static ResultPortfolioState CreateFromResultState(ResultState resultState, LineModule selectedLineModule)
        {
            // All five mapped fields come from the same ResultState. If any one value can't be
            // mapped, the call throws before the object is returned, so no partly filled result is
            // handed out.
            return new ResultPortfolioState
            {
                AxisDriveType = GetDriveType(resultState.SelectedInstallation),
                Installation = GetInstallation(resultState.SelectedInstallation),
                Mounting = GetMounting(resultState.SelectedInstallation),
                MotorSolution = GetMotorSolution(resultState.SelectedMotorSolution),
                Gearbox = GetGearbox(resultState.SelectedGearbox),
                LineModule = selectedLineModule
            };
        }

        public ResultPortfolioState Create(ResultState resultState, LineModule selectedLineModule)
        {
            return CreateFromResultState(resultState, selectedLineModule);
        }

        /// <summary>
        /// Four single installations share AxisDriveType.SingleAxis, so GetInstallation and GetMounting
        /// are what keep them distinct on the way back.
        /// </summary>
        private static AxisDriveType GetDriveType(SelectedInstallation selectedInstallation) =>
            selectedInstallation switch
            {
                SelectedInstallation.SingleCabinet => AxisDriveType.SingleAxis,
                SelectedInstallation.SingleDistributedMotorMounted => AxisDriveType.SingleAxis,
                SelectedInstallation.SingleDistributedWallMountedSystem => AxisDriveType.SingleAxis,
                SelectedInstallation.SingleDistributedWallMountedModular => AxisDriveType.SingleAxis,
                SelectedInstallation.CoupledSingleAxis => AxisDriveType.CoupledSingleAxis,
                SelectedInstallation.Multi => AxisDriveType.MultiAxis,
                _ => throw new System.InvalidOperationException("Can't map state to SelectedInstallation")
            };

        /// <summary>
        /// CentralCabinetMounted is shared by SingleCabinet, CoupledSingleAxis and Multi, and the
        /// distributed value is shared by the three distributed single installations. Telling these
        /// apart also needs GetDriveType and GetMounting.
        /// </summary>
        private static PortfolioInstallation GetInstallation(SelectedInstallation selectedInstallation) =>
            selectedInstallation switch
            {
                SelectedInstallation.SingleCabinet => PortfolioInstallation.CentralCabinetMounted,
                SelectedInstallation.SingleDistributedMotorMounted => PortfolioInstallation.DecentralDistributedSingleAxis,
                SelectedInstallation.SingleDistributedWallMountedModular => PortfolioInstallation.DecentralDistributedSingleAxis,
                SelectedInstallation.SingleDistributedWallMountedSystem => PortfolioInstallation.DecentralDistributedSingleAxis,
                SelectedInstallation.CoupledSingleAxis => PortfolioInstallation.CentralCabinetMounted,
                SelectedInstallation.Multi => PortfolioInstallation.CentralCabinetMounted,
                _ => throw new System.InvalidOperationException("Can't map state to PortfolioInstallation")
            };

        /// <summary>
        /// Only the three distributed installations get a real mounting; the other three get
        /// Irrelevant. Example: SingleDistributedWallMountedModular gives WallMounted. StateFactory
        /// maps that back to SingleDistributedWallMountedModular when the drive type passes its
        /// extra-low-voltage check, is SingleAxis, and the installation is
        /// DecentralDistributedSingleAxis.
        /// </summary>
        private static PortfolioFcMounting GetMounting(SelectedInstallation selectedInstallation) =>
            selectedInstallation switch
            {
                SelectedInstallation.SingleDistributedMotorMounted => PortfolioFcMounting.MotorMountedSystem,
                SelectedInstallation.SingleDistributedWallMountedSystem => PortfolioFcMounting.WallMountedSystem,
                SelectedInstallation.SingleDistributedWallMountedModular => PortfolioFcMounting.WallMounted,
                SelectedInstallation.SingleCabinet => PortfolioFcMounting.Irrelevant,
                SelectedInstallation.Multi => PortfolioFcMounting.Irrelevant,
                SelectedInstallation.CoupledSingleAxis => PortfolioFcMounting.Irrelevant,
                _ => throw new System.InvalidOperationException("Can't map state to PortfolioFcMounting")
            };

        /// <summary>
        /// The mapping is one-to-one, though some names differ between the two enums:
        /// SpindleComplete becomes SpindleCompact and ThreePhaseMainsMotor becomes
        /// MainsMotorAtConverter. StateFactory.GetMotorSolution maps each of them back.
        /// </summary>
        private static MotorSolution GetMotorSolution(SelectedMotorSolution selectedMotorSolution) =>
            selectedMotorSolution switch
            {
                SelectedMotorSolution.Servo => MotorSolution.Servo,
                SelectedMotorSolution.ThreePhaseMainsMotor => MotorSolution.MainsMotorAtConverter,
                SelectedMotorSolution.ThreePhaseConverterDuty => MotorSolution.ConverterDutyMotor,
                SelectedMotorSolution.SpindleBuiltin => MotorSolution.SpindleBuiltIn,
                SelectedMotorSolution.TorqueBuiltin => MotorSolution.TorqueBuiltin,
                SelectedMotorSolution.SpindleComplete => MotorSolution.SpindleCompact,
                SelectedMotorSolution.TorqueComplete => MotorSolution.TorqueComplete,
                SelectedMotorSolution.Linear => MotorSolution.Linear,
                SelectedMotorSolution.Alien => MotorSolution.Alien,
                _ => throw new System.InvalidOperationException("Can't state to MotorSolution")
            };

        /// <summary>
        /// Each selection becomes a new GearboxPortfolio, and StateFactory.GetGearbox decodes its
        /// fields again. Example: StandardAdapter gives IsEnabled true, Standard category and
        /// Flange coupling, which StateFactory reads back as StandardAdapter. Without keeps Direct
        /// and Standard but sets IsEnabled false, which StateFactory reads as Without whatever the
        /// category and coupling are.
        /// </summary>
        private static GearboxPortfolio GetGearbox(SelectedGearbox selectedGearbox) =>
            selectedGearbox switch
            {
                SelectedGearbox.Without => new GearboxPortfolio
                {
                    IsEnabled = false,
                    Coupling = GearboxCoupling.Direct,
                    GearboxCategory = GearboxCategory.Standard,
                    IsPlanetaryEnabled = false,
                },
                SelectedGearbox.StandardDirect => new GearboxPortfolio
                {
                    IsEnabled = true,
                    Coupling = GearboxCoupling.Direct,
                    GearboxCategory = GearboxCategory.Standard,
                    IsPlanetaryEnabled = false,
                },
                SelectedGearbox.StandardAdapter => new GearboxPortfolio
                {
                    IsEnabled = true,
                    Coupling = GearboxCoupling.Flange,
                    GearboxCategory = GearboxCategory.Standard,
                    IsPlanetaryEnabled = false,
                },
                SelectedGearbox.Planetary => new GearboxPortfolio
                {
                    IsEnabled = true,
                    Coupling = GearboxCoupling.Direct,
                    GearboxCategory = GearboxCategory.Planetary,
                    IsPlanetaryEnabled = true,
                },
                _ => throw new System.InvalidOperationException("Can't state to GearboxPortfolio")
            };

        /// <summary>
        /// Exposes the gearbox mapping on its own, so a caller can build a GearboxPortfolio from a
        /// selection without a full ResultState. Selections that aren't listed throw, as in
        /// GetGearbox.
        /// </summary>
        public GearboxPortfolio CreateGearboxPortfolio(SelectedGearbox selectedGearbox)
            => GetGearbox(selectedGearbox);
    }
}
