using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Portfolio;

namespace Shared.Axis.DomainServices.StateMachine
{
    /// <summary>
    /// Maps a ResultState to stored portfolio settings; StateFactory performs the reverse mapping.
    /// </summary>
    public class ResultPortfolioStateFactory : IResultPortfolioStateFactory
    {
        /// <summary>
        /// Every installation and motor value must be handled by the switches below, otherwise
        /// InvalidOperationException is thrown.
        /// </summary>
        public static ResultPortfolioState CreateFromResultState(ResultState resultState, LineModule selectedLineModule)
        {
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
        /// Four single installations share AxisDriveType.Basic, so GetInstallation and GetMounting
        /// are what keep them distinct on the way back.
        /// </summary>
        private static AxisDriveType GetDriveType(SelectedInstallation selectedInstallation) =>
            selectedInstallation switch
            {
                SelectedInstallation.SingleCabinet => AxisDriveType.Basic,
                SelectedInstallation.SingleMotorMounted => AxisDriveType.Basic,
                SelectedInstallation.SingleWallMountedSystem => AxisDriveType.Basic,
                SelectedInstallation.SingleWallMountedDistributed => AxisDriveType.Basic,
                SelectedInstallation.AlienCabinet => AxisDriveType.Standard,
                SelectedInstallation.MultiAxis => AxisDriveType.ExternalDCBus,
                _ => throw new System.InvalidOperationException("Can't map state to SelectedInstallation")
            };

        /// <summary>
        /// Cabinet, alien cabinet and multi-axis all map to Integrated; StateFactory tells them
        /// apart by AxisDriveType.
        /// </summary>
        private static PortfolioInstallation GetInstallation(SelectedInstallation selectedInstallation) =>
            selectedInstallation switch
            {
                SelectedInstallation.SingleCabinet => PortfolioInstallation.Integrated,
                SelectedInstallation.SingleMotorMounted => PortfolioInstallation.FrequencyConvert,
                SelectedInstallation.SingleWallMountedDistributed => PortfolioInstallation.FrequencyConvert,
                SelectedInstallation.SingleWallMountedSystem => PortfolioInstallation.FrequencyConvert,
                SelectedInstallation.AlienCabinet => PortfolioInstallation.Integrated,
                SelectedInstallation.MultiAxis => PortfolioInstallation.Integrated,
                _ => throw new System.InvalidOperationException("Can't map state to PortfolioInstallation")
            };

        /// <summary>
        /// Mounting is only meaningful for FrequencyConvert installations; the others get Neither.
        /// </summary>
        private static PortfolioFcMounting GetMounting(SelectedInstallation selectedInstallation) =>
            selectedInstallation switch
            {
                SelectedInstallation.SingleMotorMounted => PortfolioFcMounting.MotorMounted,
                SelectedInstallation.SingleWallMountedSystem => PortfolioFcMounting.SystemWallMounted,
                SelectedInstallation.SingleWallMountedDistributed => PortfolioFcMounting.DistributedWallMounted,
                SelectedInstallation.SingleCabinet => PortfolioFcMounting.Neither,
                SelectedInstallation.MultiAxis => PortfolioFcMounting.Neither,
                SelectedInstallation.AlienCabinet => PortfolioFcMounting.Neither,
                _ => throw new System.InvalidOperationException("Can't map state to PortfolioFcMounting")
            };

        private static MotorSolution GetMotorSolution(SelectedMotorSolution selectedMotorSolution) =>
            selectedMotorSolution switch
            {
                SelectedMotorSolution.ServoSynchron => MotorSolution.ServoSynchron,
                SelectedMotorSolution.MainsAtConverterSynchron => MotorSolution.MainsAtConvertSynchron,
                SelectedMotorSolution.ConverterDutyAsynchron => MotorSolution.ConverterDutyAsynchron,
                SelectedMotorSolution.ServoSpindle => MotorSolution.BuiltinSpindle,
                SelectedMotorSolution.TorqueDirectDrive => MotorSolution.BuiltinTorque,
                SelectedMotorSolution.ConverterDutyReducedMaterialCost => MotorSolution.ExtraLowVoltage_ReducedMaterialCost,
                SelectedMotorSolution.ConverterDutySparse => MotorSolution.ExtraLowVoltage_Sparse,
                SelectedMotorSolution.ConverterKSynchrone => MotorSolution.ExtraLowVoltage_Synchrone,
                SelectedMotorSolution.ConverterLowHarmonic => MotorSolution.ExtraLowVoltage_LowHarmonic,
                _ => throw new System.InvalidOperationException("Can't state to MotorSolution")
            };

        /// <summary>
        /// A fresh GearboxPortfolio is created per call, so callers may modify the result without
        /// affecting others.
        /// </summary>
        private static GearboxPortfolio GetGearbox(SelectedGearbox selectedGearbox) =>
            selectedGearbox switch
            {
                SelectedGearbox.WithoutGearbox => new GearboxPortfolio
                {
                    IsEnabled = false,
                    Coupling = GearboxCoupling.None,
                    GearboxCategory = GearboxCategory.Servogetriebe,
                    IsPlanetaryEnabled = false,
                },
                SelectedGearbox.StandardDirect => new GearboxPortfolio
                {
                    IsEnabled = true,
                    Coupling = GearboxCoupling.None,
                    GearboxCategory = GearboxCategory.Servogetriebe,
                    IsPlanetaryEnabled = false,
                },
                SelectedGearbox.StandardAdapter => new GearboxPortfolio
                {
                    IsEnabled = true,
                    Coupling = GearboxCoupling.Normal,
                    GearboxCategory = GearboxCategory.Servogetriebe,
                    IsPlanetaryEnabled = false,
                },
                SelectedGearbox.Planetary => new GearboxPortfolio
                {
                    IsEnabled = true,
                    Coupling = GearboxCoupling.None,
                    GearboxCategory = GearboxCategory.Industriegetriebe,
                    IsPlanetaryEnabled = true,
                },
                _ => throw new System.InvalidOperationException("Can't state to GearboxPortfolio")
            };

        public GearboxPortfolio CreateGearboxPortfolio(SelectedGearbox selectedGearbox)
            => GetGearbox(selectedGearbox);
    }
}
