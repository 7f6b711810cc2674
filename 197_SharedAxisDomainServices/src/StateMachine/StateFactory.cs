using Shared.Axis.DomainModel.PortfolioStateMachine;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.StateMachine
{
    /// <summary>
    /// Reverse of ResultPortfolioStateFactory: rebuilds a selection State from stored portfolio
    /// settings.
    /// </summary>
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

        /// <summary>
        /// Komplett is checked first and always means no gearbox, whatever IsEnabled says.
        /// </summary>
        private static SelectedGearbox GetGearbox(GearboxPortfolio gearbox)
        {
            if (gearbox.GearboxCategory == GearboxCategory.Komplett)
            {
                return SelectedGearbox.WithoutGearbox;
            }

            if (gearbox.IsEnabled)
            {
                if (gearbox.GearboxCategory == GearboxCategory.Servogetriebe && gearbox.Coupling == GearboxCoupling.None)
                {
                    return SelectedGearbox.StandardDirect;
                }

                if (gearbox.GearboxCategory == GearboxCategory.Servogetriebe && gearbox.Coupling == GearboxCoupling.Normal)
                {
                    return SelectedGearbox.StandardAdapter;
                }

                if (gearbox.GearboxCategory == GearboxCategory.Industriegetriebe)
                {
                    return SelectedGearbox.Planetary;
                }

                // An enabled Servogetriebe with any coupling other than None or Normal skips this
                // throw and falls through to WithoutGearbox.
                if (gearbox.GearboxCategory != GearboxCategory.Servogetriebe)
                {
                    throw new System.InvalidOperationException("Can't map GearboxCategory to State");
                }
            }

            return SelectedGearbox.WithoutGearbox;
        }

        private static SelectedMotorSolution GetMotorSolution(MotorSolution motorSolution)
        {
            // This check runs before the switch, so whenever IsExtraLowVoltage is true for an
            // ExtraLowVoltage_* value those switch arms are never reached and the result is
            // ServoSynchron.
            if (motorSolution.IsExtraLowVoltage())
            {
                return SelectedMotorSolution.ServoSynchron;
            }

            return motorSolution switch
            {
                MotorSolution.BuiltinSpindle => SelectedMotorSolution.ServoSpindle,
                MotorSolution.MainsAtConvertSynchron => SelectedMotorSolution.MainsAtConverterSynchron,
                MotorSolution.ConverterDutyAsynchron => SelectedMotorSolution.ConverterDutyAsynchron,
                MotorSolution.ServoSynchron => SelectedMotorSolution.ServoSynchron,
                MotorSolution.BuiltinTorque => SelectedMotorSolution.TorqueDirectDrive,
                MotorSolution.ExtraLowVoltage_ReducedMaterialCost => SelectedMotorSolution.ConverterDutyReducedMaterialCost,
                MotorSolution.ExtraLowVoltage_Sparse => SelectedMotorSolution.ConverterDutySparse,
                MotorSolution.ExtraLowVoltage_Synchrone => SelectedMotorSolution.ConverterKSynchrone,
                MotorSolution.ExtraLowVoltage_LowHarmonic => SelectedMotorSolution.ConverterLowHarmonic,
                _ => throw new System.InvalidOperationException("Can't map MotorSolution to State")
            };
        }

        private static SelectedInstallation GetSelectedInstallation(
            PortfolioInstallation installation, PortfolioFcMounting mounting, AxisDriveType axisDriveType)
        {
            // Extra-low-voltage drive types always map to SingleCabinet before installation and
            // mounting are looked at.
            if (axisDriveType.IsExtraLowVoltage())
            {
                return SelectedInstallation.SingleCabinet;
            }
                
            // Only Basic needs installation and mounting to pick among the four single-axis
            // choices; the other drive types map directly.
            if (axisDriveType == AxisDriveType.Basic)
            {
                if (installation == PortfolioInstallation.Integrated)
                {
                    return SelectedInstallation.SingleCabinet;
                }

                if (installation == PortfolioInstallation.FrequencyConvert)
                {
                    if (mounting == PortfolioFcMounting.MotorMounted)
                    {
                        return SelectedInstallation.SingleMotorMounted;
                    }
                    
                    if (mounting == PortfolioFcMounting.SystemWallMounted)
                    {
                        return SelectedInstallation.SingleWallMountedSystem;
                    }

                    if (mounting == PortfolioFcMounting.DistributedWallMounted)
                    {
                        return SelectedInstallation.SingleWallMountedDistributed;
                    }
                    
                    throw new System.InvalidOperationException("Can't map PortfolioFcMounting to State");
                }

                throw new System.InvalidOperationException("Can't map PortfolioInstallation to State");
            }

            if (axisDriveType == AxisDriveType.ExternalDCBus)
            {
                return SelectedInstallation.MultiAxis;
            }
                
            if (axisDriveType == AxisDriveType.Standard)
            {
                return SelectedInstallation.AlienCabinet;
            }
                
            throw new System.InvalidOperationException("Can't map AxisDriveType to State");
        }
    }
}
