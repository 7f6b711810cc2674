/*
 * Reads portfolio settings (installation, mounting, drive type, motor solution, gearbox and line
 * module) back into a State of selections, which is the reverse of ResultPortfolioStateFactory.
 * Each setting is decoded by its own helper, and a combination a helper cannot place throws
 * InvalidOperationException. The installation needs three inputs taken together, with the drive
 * type checked first. The gearbox is decoded from its category, enabled flag and coupling in a
 * fixed order of checks.
 */
using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.StateMachine
{
    public class StateFactory : IStateFactory
    {
        public State CreateState(
            PortfolioInstallation installation,
            PortfolioFcMounting mounting,
            AxisDriveType axisDriveType,
            MotorSolution motorSolution,
            GearboxPortfolio gearbox,
            LineModule lineModule)
        {
            return CreateStateFromPortfolioSettings(installation, mounting, axisDriveType, motorSolution, gearbox, lineModule);
        }

        /// <summary>
        /// Static form that callers use directly; CreateState forwards here for callers that hold
        /// IStateFactory. The line module is passed through without any checks.
        /// </summary>
        public static State CreateStateFromPortfolioSettings(
            PortfolioInstallation installation,
            PortfolioFcMounting mounting,
            AxisDriveType axisDriveType,
            MotorSolution motorSolution,
            GearboxPortfolio gearbox,
            LineModule lineModule)
        {
            return new State
            {
                SelectedInstallation = GetSelectedInstallation(
                    installation, mounting, axisDriveType),
                SelectedMotorSolution = GetMotorSolution(motorSolution),
                SelectedGearbox = GetGearbox(gearbox),
                SelectedLineModule = lineModule,
            };
        }

        private static SelectedGearbox GetGearbox(GearboxPortfolio gearbox)
        {
            // Komplett is checked before IsEnabled, so a Komplett gearbox maps to Without even
            // when it is enabled.
            if (gearbox.GearboxCategory == GearboxCategory.Komplett)
            {
                return SelectedGearbox.Without;
            }

            // A disabled gearbox skips every check below and maps to Without, whatever its
            // category.
            if (gearbox.IsEnabled)
            {
                if (gearbox.GearboxCategory == GearboxCategory.Standard && gearbox.Coupling == GearboxCoupling.Direct)
                {
                    return SelectedGearbox.StandardDirect;
                }

                if (gearbox.GearboxCategory == GearboxCategory.Standard && gearbox.Coupling == GearboxCoupling.Flange)
                {
                    return SelectedGearbox.StandardAdapter;
                }

                if (gearbox.GearboxCategory == GearboxCategory.Planetary)
                {
                    return SelectedGearbox.Planetary;
                }

                // Only an enabled gearbox that matched none of the checks above gets here. A
                // Standard category with a coupling other than Direct or Flange falls through to
                // Without; any other category throws.
                if (gearbox.GearboxCategory != GearboxCategory.Standard)
                {
                    throw new System.InvalidOperationException("Can't map GearboxCategory to State");
                }
            }

            return SelectedGearbox.Without;
        }

        private static SelectedMotorSolution GetMotorSolution(MotorSolution motorSolution)
        {
            // Any solution for which IsExtraLowVoltage returns true becomes Servo before the
            // switch is reached, whatever its own case below says.
            if (motorSolution.IsExtraLowVoltage())
            {
                return SelectedMotorSolution.Servo;
            }

            return motorSolution switch
            {
                MotorSolution.SpindleBuiltIn => SelectedMotorSolution.SpindleBuiltin,
                MotorSolution.MainsMotorAtConverter => SelectedMotorSolution.ThreePhaseMainsMotor,
                MotorSolution.ConverterDutyMotor => SelectedMotorSolution.ThreePhaseConverterDuty,
                MotorSolution.Servo => SelectedMotorSolution.Servo,
                MotorSolution.TorqueBuiltin => SelectedMotorSolution.TorqueBuiltin,
                MotorSolution.SpindleCompact => SelectedMotorSolution.SpindleComplete,
                MotorSolution.TorqueComplete => SelectedMotorSolution.TorqueComplete,
                MotorSolution.Linear => SelectedMotorSolution.Linear,
                MotorSolution.Alien => SelectedMotorSolution.Alien,
                _ => throw new System.InvalidOperationException("Can't map MotorSolution to State")
            };
        }

        private static SelectedInstallation GetSelectedInstallation(
            PortfolioInstallation installation, PortfolioFcMounting mounting, AxisDriveType axisDriveType)
        {
            // The extra-low-voltage check comes first, so such a drive type maps to SingleCabinet
            // whatever the installation and mounting are.
            if (axisDriveType.IsExtraLowVoltage())
            {
                return SelectedInstallation.SingleCabinet;
            }
                
            if (axisDriveType == AxisDriveType.SingleAxis)
            {
                // Example: SingleAxis with CentralCabinetMounted gives SingleCabinet without
                // looking at the mounting. SingleAxis with DecentralDistributedSingleAxis and
                // WallMountedSystem gives SingleDistributedWallMountedSystem, and the same with
                // Irrelevant mounting throws.
                if (installation == PortfolioInstallation.CentralCabinetMounted)
                {
                    return SelectedInstallation.SingleCabinet;
                }

                if (installation == PortfolioInstallation.DecentralDistributedSingleAxis)
                {
                    if (mounting == PortfolioFcMounting.MotorMountedSystem)
                    {
                        return SelectedInstallation.SingleDistributedMotorMounted;
                    }
                    
                    if (mounting == PortfolioFcMounting.WallMountedSystem)
                    {
                        return SelectedInstallation.SingleDistributedWallMountedSystem;
                    }

                    if (mounting == PortfolioFcMounting.WallMounted)
                    {
                        return SelectedInstallation.SingleDistributedWallMountedModular;
                    }
                    
                    throw new System.InvalidOperationException("Can't map PortfolioFcMounting to State");
                }

                throw new System.InvalidOperationException("Can't map PortfolioInstallation to State");
            }

            // Multi-axis and coupled drives ignore the installation and mounting entirely. This
            // fits the CentralCabinetMounted and Irrelevant values that
            // ResultPortfolioStateFactory writes for them.
            if (axisDriveType == AxisDriveType.MultiAxis)
            {
                return SelectedInstallation.Multi;
            }
                
            if (axisDriveType == AxisDriveType.CoupledSingleAxis)
            {
                return SelectedInstallation.CoupledSingleAxis;
            }
                
            throw new System.InvalidOperationException("Can't map AxisDriveType to State");
        }
    }
}
