/*
 * Maps an axis's mechanics and motor side to the state enums the drive overview shows. Each method
 * is a stateless chain of checks run in a fixed order, so the first rule that matches wins. Every
 * motor method returns PortfolioNotVisited before looking at anything else when the portfolio
 * selection has not been visited.
 */
namespace Desktop.DriveOverview.UI.Backend.AxisModelBuilder
{
    using DeviceModels;
    using Shared.Motor.Infrastructure.Adapter.Interfaces;
    using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainModel.Commons.Enums;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
    using MechanicState = DeviceModels.MechanicsState;
    using MotorState = DeviceModels.MotorState;

    public static class StateBuilder
    {
        /// <summary>
        /// LoadCycleModel takes precedence over SpindleModel, which takes precedence over the
        /// Mechanics and MotionProfile pair. For example, a model with both a load cycle and a
        /// spindle gives LoadCycle. A null model, or one with all four parts null, gives
        /// NoMechanics.
        /// </summary>
        public static MechanicState GetMechanicsState(IMechanicsModel mechanicalModel)
        {
            if (mechanicalModel is null || (mechanicalModel.LoadCycleModel is null && mechanicalModel.SpindleModel is null
                                                                                   && mechanicalModel.Mechanics is null && mechanicalModel.MotionProfile is null))
            {
                return MechanicState.NoMechanics;
            }

            if (mechanicalModel.LoadCycleModel is not null)
            {
                return MechanicState.LoadCycle;
            }

            if (mechanicalModel.SpindleModel is not null)
            {
                return MechanicState.SpindleWithLoadPoints;
            }

            if (mechanicalModel.Mechanics is not null && mechanicalModel.MotionProfile is null)
            {
                return MechanicState.MechanicsOnly;
            }

            if (mechanicalModel.Mechanics is null && mechanicalModel.MotionProfile is not null)
            {
                return MechanicState.MotionProfileOnly;
            }

            // Reached only when both Mechanics and MotionProfile are set, because the earlier
            // checks cover every other combination.
            return MechanicState.MechanicsWithMotionProfile;
        }

        /// <summary>
        /// Mounting matters only with DecentralDistributedSingleAxis installation and motor- or
        /// wall-mounted FC mounting. Otherwise an enabled gearbox portfolio decides: a planetary
        /// gearbox with flange coupling counts as an adapter, and any other enabled gearbox counts
        /// as a transmission.
        /// </summary>
        public static MotorState GetMotorState(IMotor motor, GearboxPortfolio gearboxPortfolio,
            bool portfolioSelectionVisited, PortfolioInstallation portfolioInstallation, PortfolioFcMounting portfolioFcMounting)
        {
            if (!portfolioSelectionVisited)
            {
                return MotorState.PortfolioNotVisited;
            }

            // In these drive-system mountings a missing motor gives NoDriveSystem, so the gearbox
            // check below never runs for it.
            if (portfolioInstallation == PortfolioInstallation.DecentralDistributedSingleAxis && (portfolioFcMounting == PortfolioFcMounting.MotorMountedSystem ||
                portfolioFcMounting == PortfolioFcMounting.WallMountedSystem) && motor is null)
            {
                return MotorState.NoDriveSystem;
            }

            if (motor is not null)
            {
                if (portfolioInstallation == PortfolioInstallation.DecentralDistributedSingleAxis && portfolioFcMounting == PortfolioFcMounting.MotorMountedSystem)
                {
                    return MotorState.DriveSystemMotorMounted;
                }

                if (portfolioInstallation == PortfolioInstallation.DecentralDistributedSingleAxis && portfolioFcMounting == PortfolioFcMounting.WallMountedSystem)
                {
                    return MotorState.DriveSystemWallMounted;
                }

                // A null or disabled gearbox portfolio gives plain Motor whatever its category or
                // coupling.
                return gearboxPortfolio is not null && gearboxPortfolio.IsEnabled
                    ? gearboxPortfolio.GearboxCategory == GearboxCategory.Planetary &&
                      gearboxPortfolio.Coupling == GearboxCoupling.Flange
                        ? MotorState.MotorWithAdapter
                        : MotorState.MotorWithTransmission
                    : MotorState.Motor;
            }

            // Applies the same gearbox rule as above, mapped to the NoMotor forms.
            return gearboxPortfolio is not null && gearboxPortfolio.IsEnabled
                ? gearboxPortfolio.GearboxCategory == GearboxCategory.Planetary &&
                  gearboxPortfolio.Coupling == GearboxCoupling.Flange
                    ? MotorState.NoMotorWithAdapter
                    : MotorState.NoMotorWithTransmission
                : MotorState.NoMotor;
        }

        /// <summary>
        /// Works from flags instead of device objects. The integrated drive type leads to the
        /// drive-system states, and isGeared picks the transmission state; no adapter state is
        /// returned here. For example, a motor that exists, another drive type and isGeared true
        /// give MotorWithTransmission.
        /// </summary>
        public static MotorState GetElvMotorState(bool isMotorExistent, AxisDriveType axisDriveType, bool isGeared, bool portfolioSelectionVisited)
        {
            if (!portfolioSelectionVisited)
            {
                return MotorState.PortfolioNotVisited;
            }

            if (!isMotorExistent)
            {
                if (axisDriveType == AxisDriveType.ExtraLowVoltageIntegratedAxis)
                {
                    return MotorState.NoDriveSystem;
                }

                return isGeared ? MotorState.NoMotorWithTransmission : MotorState.NoMotor;
            }
            
            // AxisDriveType.ExtraLowVoltageIntegratedAxis with a motor present maps to a motor-mounted drive system.
            if (axisDriveType == AxisDriveType.ExtraLowVoltageIntegratedAxis)
            {
                return MotorState.DriveSystemMotorMounted;
            }
            
            return isGeared ? MotorState.MotorWithTransmission : MotorState.Motor;
        }

        /// <summary>
        /// Ignores gearbox and mounting, so only whether the motor is present decides between Motor
        /// and NoMotor.
        /// </summary>
        public static MotorState GetMotorState(IAlienMotor motor, bool portfolioSelectionVisited)
        {
            if (!portfolioSelectionVisited)
            {
                return MotorState.PortfolioNotVisited;
            }

            return motor is not null ? MotorState.Motor : MotorState.NoMotor;
        }
    }
}
