using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionSubViewModels
{
    /// <summary>
    /// convers PortfolioEnums
    /// </summary>
    public static class PortfolioEnumConverter
    {
        /// <summary>
        /// Maps a list position to the gas explosion protection option. Positions 0 to 2 are valid,
        /// and any other index throws ArgumentException. The order must stay in step with
        /// ExplosionProtectionGasToIndex.
        /// </summary>
        public static ExplosionProtectionGasPortfolio IndexToExplosionProtectionGas(int index)
        {
            switch (index)
            {
                case 0:
                    return ExplosionProtectionGasPortfolio.Ex_n;
                case 1:
                    return ExplosionProtectionGasPortfolio.ExPi;
                case 2:
                    return ExplosionProtectionGasPortfolio.ExLine;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Inverse of IndexToExplosionProtectionGas. A value with no list position throws instead
        /// of falling back to a default.
        /// </summary>
        public static int ExplosionProtectionGasToIndex(ExplosionProtectionGasPortfolio explosionProtectionGas)
        {
            switch (explosionProtectionGas)
            {
                case ExplosionProtectionGasPortfolio.Ex_n:
                    return 0;
                case ExplosionProtectionGasPortfolio.ExPi:
                    return 1;
                case ExplosionProtectionGasPortfolio.ExLine:
                    return 2;
                default:
                    throw new ArgumentException("not valid ExplosionProtectionGasPortfolio value");
            }
        }

        /// <summary>
        /// Maps a list position to the dust explosion protection option. Positions 0 to 2 are
        /// valid. The order must match ExplosionProtectionDustToIndex, or a round trip changes the
        /// selection.
        /// </summary>
        public static ExplosionProtectionDustPortfolio IndexToExplosionProtectionDust(int index)
        {
            switch (index)
            {
                case 0:
                    return ExplosionProtectionDustPortfolio.tD;
                case 1:
                    return ExplosionProtectionDustPortfolio.ExDust;
                case 2:
                    return ExplosionProtectionDustPortfolio.DustLine;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        public static int ExplosionProtectionDustToIndex(ExplosionProtectionDustPortfolio explosionProtectionDust)
        {
            switch (explosionProtectionDust)
            {
                case ExplosionProtectionDustPortfolio.tD:
                    return 0;
                case ExplosionProtectionDustPortfolio.ExDust:
                    return 1;
                case ExplosionProtectionDustPortfolio.DustLine:
                    return 2;
                default:
                    throw new ArgumentException("not valid ExplosionProtectionDustPortfolio value");
            }
        }

        /// <summary>
        /// Standard fieldbus list with five positions, where 3 is CC_Link and 4 is ECT. The extra
        /// low voltage list shares positions 0 to 2 but differs from 3 on, so the two mappings must
        /// not be mixed.
        /// </summary>
        public static TechnologyFieldbus IndexToTechnologyFieldbus(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyFieldbus.Profibus;
                case 1:
                    return TechnologyFieldbus.Profinet;
                case 2:
                    return TechnologyFieldbus.CanOpen;
                case 3:
                    return TechnologyFieldbus.CC_Link;
                case 4:
                    return TechnologyFieldbus.ECT;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Extra low voltage fieldbus list with six positions. Position 3 here is IO_Link, not
        /// CC_Link, so an index is only meaningful together with the list it came from.
        /// </summary>
        public static TechnologyFieldbus IndexToTechnologyExtraLowVoltageFieldBus(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyFieldbus.Profibus;
                case 1:
                    return TechnologyFieldbus.Profinet;
                case 2:
                    return TechnologyFieldbus.CanOpen;
                case 3:
                    return TechnologyFieldbus.IO_Link;
                case 4:
                    return TechnologyFieldbus.IO_CDB_1;
                case 5:
                    return TechnologyFieldbus.IO_CDB_2;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Only accepts the five standard fieldbus values. IO_Link and the IO_CDB values throw
        /// here, so use TechnologyExtraLowVoltageFieldBusToIndex for those.
        /// </summary>
        public static int TechnologyFieldbusToIndex(TechnologyFieldbus technologyFieldbus)
        {
            switch (technologyFieldbus)
            {
                case TechnologyFieldbus.Profibus:
                    return 0;
                case TechnologyFieldbus.Profinet:
                    return 1;
                case TechnologyFieldbus.CanOpen:
                    return 2;
                case TechnologyFieldbus.CC_Link:
                    return 3;
                case TechnologyFieldbus.ECT:
                    return 4;
                default:
                    throw new ArgumentException("not valid TechnologyFieldbus value");
            }
        }

        /// <summary>
        /// Only accepts the six extra low voltage values. CC_Link and ECT throw here even though
        /// they are valid TechnologyFieldbus members.
        /// </summary>
        public static int TechnologyExtraLowVoltageFieldBusToIndex(TechnologyFieldbus technologyFieldBus)
        {
            switch (technologyFieldBus)
            {
                case TechnologyFieldbus.Profibus:
                    return 0;
                case TechnologyFieldbus.Profinet:
                    return 1;
                case TechnologyFieldbus.CanOpen:
                    return 2;
                case TechnologyFieldbus.IO_Link:
                    return 3;
                case TechnologyFieldbus.IO_CDB_1:
                    return 4;
                case TechnologyFieldbus.IO_CDB_2:
                    return 5;
                default:
                    throw new ArgumentException("not valid TechnologyFieldbus value");
            }
        }

        /// <summary>
        /// Maps a list position to the regenerative brake option. Positions 0 to 2 are valid, and
        /// others throw.
        /// </summary>
        public static TechnologyRegenerativeBrake IndexToTechnologyRegenerativeBrake(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyRegenerativeBrake.BGEA;
                case 1:
                    return TechnologyRegenerativeBrake.BLE;
                case 2:
                    return TechnologyRegenerativeBrake.BLE_with_external_braking_resistor;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        public static int TechnologyRegenerativeBrakeToIndex(TechnologyRegenerativeBrake technologyRegenerativeBrake)
        {
            switch (technologyRegenerativeBrake)
            {
                case TechnologyRegenerativeBrake.BGEA:
                    return 0;
                case TechnologyRegenerativeBrake.BLE:
                    return 1;
                case TechnologyRegenerativeBrake.BLE_with_external_braking_resistor:
                    return 2;
                default:
                    throw new ArgumentException("Not valid TechnologyRegenerativeBrake value");
            }
        }

        /// <summary>
        /// Maps a list position to the motion control option. Positions 0 to 3 are valid, and the
        /// order must match TechnologyMotionControlToIndex.
        /// </summary>
        public static TechnologyMotionControl IndexToTechnologyMotionControl(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyMotionControl.Sensorless_Motion_Control__SINAMICS_IntelliMOTION_;
                case 1:
                    return TechnologyMotionControl.VC;
                case 2:
                    return TechnologyMotionControl.SERVO;
                case 3:
                    return TechnologyMotionControl.FOC;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        public static int TechnologyMotionControlToIndex(TechnologyMotionControl technologyMotionControl)
        {
            switch (technologyMotionControl)
            {
                case TechnologyMotionControl.Sensorless_Motion_Control__SINAMICS_IntelliMOTION_:
                    return 0;
                case TechnologyMotionControl.VC:
                    return 1;
                case TechnologyMotionControl.SERVO:
                    return 2;
                case TechnologyMotionControl.FOC:
                    return 3;
                default:
                    throw new ArgumentException("Not valid TechnologyMotionControl value");
            }
        }

        /// <summary>
        /// NONE takes position 0, so an unselected numerical control still has a valid index.
        /// Positions above 2 or below 0 throw.
        /// </summary>
        public static TechnologyNumericalControlType IndexToNumericalControlType(int value)
        {
            switch (value)
            {
                case 0:
                    return TechnologyNumericalControlType.NONE;
                case 1:
                    return TechnologyNumericalControlType.VC;
                case 2:
                    return TechnologyNumericalControlType.SERVO;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        public static int TechnologyNumericalControlTypeToIndex(TechnologyNumericalControlType value)
        {
            switch (value)
            {
                case TechnologyNumericalControlType.NONE:
                    return 0;
                case TechnologyNumericalControlType.VC:
                    return 1;
                case TechnologyNumericalControlType.SERVO:
                    return 2;
                default:
                    throw new ArgumentException("Not valid TechnologyNumericalControlType value");
            }
        }

        /// <summary>
        /// Maps a list position to the speed control mode. Positions 0 to 5 are valid, and the
        /// order must match TechnologySpeedControlModeToIndex.
        /// </summary>
        public static TechnologySpeedControlMode IndexToTechnologySpeedControlMode(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologySpeedControlMode.Characteristic;
                case 1:
                    return TechnologySpeedControlMode.Speed;
                case 2:
                    return TechnologySpeedControlMode.FOC_GFC;
                case 3:
                    return TechnologySpeedControlMode.FOC_SLVC;
                case 4:
                    return TechnologySpeedControlMode.FOC_SERVO;
                case 5:
                    return TechnologySpeedControlMode.ASM_SMC;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        public static int TechnologySpeedControlModeToIndex(TechnologySpeedControlMode technologySpeedControlMode)
        {
            switch (technologySpeedControlMode)
            {
                case TechnologySpeedControlMode.Characteristic:
                    return 0;
                case TechnologySpeedControlMode.Speed:
                    return 1;
                case TechnologySpeedControlMode.FOC_GFC:
                    return 2;
                case TechnologySpeedControlMode.FOC_SLVC:
                    return 3;
                case TechnologySpeedControlMode.FOC_SERVO:
                    return 4;
                case TechnologySpeedControlMode.ASM_SMC:
                    return 5;
                default:
                    throw new ArgumentException("Not valid TechnologySpeedControlMode value");
            }
        }

        /// <summary>
        /// Index -1 stands for LineModule.No, matching the usual "no selection" index of a list
        /// control. Positions 0 to 2 map to X1 to X3. Any other index throws.
        /// </summary>
        public static LineModule IndexToToLineModule(int index)
        {
            switch (index)
            {
                case -1:
                    return LineModule.No;
                case 0:
                    return LineModule.X1;
                case 1:
                    return LineModule.X2;
                case 2:
                    return LineModule.X3;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// LineModule.No maps back to -1 so that no list entry appears selected. Every real module
        /// keeps a non-negative position.
        /// </summary>
        public static int LineModuleToIndex(LineModule lineModule)
        {
            switch (lineModule)
            {
                case LineModule.X1:
                    return 0;
                case LineModule.X2:
                    return 1;
                case LineModule.X3:
                    return 2;
                case LineModule.No:
                    return -1;
                default:
                    throw new ArgumentException("Not valid LineModule value");
            }
        }

        /// <summary>
        /// Maps a list position to the ALM regulation mode. Positions 0 to 2 are valid, and others
        /// throw.
        /// </summary>
        public static AlmRegulationMode IndexToAlmRegulationMode(int index)
        {
            switch (index)
            {
                case 0:
                    return AlmRegulationMode.V_U_Control;
                case 1:
                    return AlmRegulationMode.Vector_control;
                case 2:
                    return AlmRegulationMode.Servo;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        public static int AlmRegulationModeToIndex(AlmRegulationMode almRegulationMode)
        {
            switch (almRegulationMode)
            {
                case AlmRegulationMode.V_U_Control:
                    return 0;
                case AlmRegulationMode.Vector_control:
                    return 1;
                case AlmRegulationMode.Servo:
                    return 2;
                default:
                    throw new ArgumentException("Not valid AlmRegulationMode value");
            }
        }

    }
}
