/*
 * Translates between the zero-based positions of selection lists and the enum values they stand
 * for, with one method for each direction of each enum. Each IndexTo method and its ToIndex
 * partner hold the same table in reverse. So a round trip such as 2 to Ex_db_Zone1 and back yields
 * 2, and editing one side of a pair without the other breaks that. Any position or enum value
 * outside a table throws ArgumentException instead of falling back to a default.
 * TechnologyFieldbus has two separate tables, and LineModule alone accepts -1.
 */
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
        /// Maps gas protection positions 0, 1 and 2 to None, Ex_ec_Zone2 and Ex_db_Zone1, and
        /// ExplosionProtectionGasToIndex holds the same table in reverse.
        /// </summary>
        public static ExplosionProtectionGasPortfolio IndexToExplosionProtectionGas(int index)
        {
            switch (index)
            {
                case 0:
                    return ExplosionProtectionGasPortfolio.None;
                case 1:
                    return ExplosionProtectionGasPortfolio.Ex_ec_Zone2;
                case 2:
                    return ExplosionProtectionGasPortfolio.Ex_db_Zone1;
                default:
                    // Negative positions, including -1, end here, as does anything above 2.
                    // Callers must therefore not pass the -1 of an empty selection to this method.
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Returns the position that IndexToExplosionProtectionGas turns back into the same value,
        /// so both switches must list the same members at the same positions.
        /// </summary>
        public static int ExplosionProtectionGasToIndex(ExplosionProtectionGasPortfolio explosionProtectionGas)
        {
            switch (explosionProtectionGas)
            {
                case ExplosionProtectionGasPortfolio.None:
                    return 0;
                case ExplosionProtectionGasPortfolio.Ex_ec_Zone2:
                    return 1;
                case ExplosionProtectionGasPortfolio.Ex_db_Zone1:
                    return 2;
                default:
                    // A value that is none of the three listed members, such as one cast from an
                    // int outside the enum, matches no case and throws.
                    throw new ArgumentException("not valid ExplosionProtectionGasPortfolio value");
            }
        }

        /// <summary>
        /// Same shape as the gas table: 0 is None, 1 is Ex_tc_Zone22 and 2 is Ex_tb_Zone21. These
        /// positions belong to a separate dust list, even though both lists have three entries.
        /// </summary>
        public static ExplosionProtectionDustPortfolio IndexToExplosionProtectionDust(int index)
        {
            switch (index)
            {
                case 0:
                    return ExplosionProtectionDustPortfolio.None;
                case 1:
                    return ExplosionProtectionDustPortfolio.Ex_tc_Zone22;
                case 2:
                    return ExplosionProtectionDustPortfolio.Ex_tb_Zone21;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Reverse of IndexToExplosionProtectionDust, so Ex_tb_Zone21 gives 2, and 2 gives back
        /// Ex_tb_Zone21.
        /// </summary>
        public static int ExplosionProtectionDustToIndex(ExplosionProtectionDustPortfolio explosionProtectionDust)
        {
            switch (explosionProtectionDust)
            {
                case ExplosionProtectionDustPortfolio.None:
                    return 0;
                case ExplosionProtectionDustPortfolio.Ex_tc_Zone22:
                    return 1;
                case ExplosionProtectionDustPortfolio.Ex_tb_Zone21:
                    return 2;
                default:
                    throw new ArgumentException("not valid ExplosionProtectionDustPortfolio value");
            }
        }

        /// <summary>
        /// Standard fieldbus list with five positions, where 3 is AS_i and 4 is USS_Modbus_RTU. The
        /// extra low voltage list shares positions 0 to 2 but differs from 3 on, so the two mappings
        /// must not be mixed.
        /// </summary>
        public static TechnologyFieldbus IndexToTechnologyFieldbus(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyFieldbus.Any;
                case 1:
                    return TechnologyFieldbus.Profinet;
                case 2:
                    return TechnologyFieldbus.Profibus_dp;
                case 3:
                    return TechnologyFieldbus.AS_i;
                case 4:
                    return TechnologyFieldbus.USS_Modbus_RTU;
                // Position 5 and above throw here, although 5 is a valid position in the extra low
                // voltage list, where it is EtherCat.
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Extra low voltage fieldbus list with six positions. Position 3 here is IoControlled, not
        /// AS_i, so an index is only meaningful together with the list it came from.
        /// </summary>
        public static TechnologyFieldbus IndexToTechnologyExtraLowVoltageFieldBus(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyFieldbus.Any;
                case 1:
                    return TechnologyFieldbus.Profinet;
                case 2:
                    return TechnologyFieldbus.Profibus_dp;
                // Example: index 3 gives IoControlled here, and IoControlled passed to
                // TechnologyFieldbusToIndex throws. It has to go back through
                // TechnologyExtraLowVoltageFieldBusToIndex to recover 3.
                case 3:
                    return TechnologyFieldbus.IoControlled;
                case 4:
                    return TechnologyFieldbus.CanOpen;
                case 5:
                    return TechnologyFieldbus.EtherCat;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Only accepts the five standard fieldbus values. IoControlled, CanOpen and EtherCat throw
        /// here, so use TechnologyExtraLowVoltageFieldBusToIndex for those.
        /// </summary>
        public static int TechnologyFieldbusToIndex(TechnologyFieldbus technologyFieldbus)
        {
            switch (technologyFieldbus)
            {
                case TechnologyFieldbus.Any:
                    return 0;
                case TechnologyFieldbus.Profinet:
                    return 1;
                case TechnologyFieldbus.Profibus_dp:
                    return 2;
                // AS_i goes to 3 and USS_Modbus_RTU to 4. Handing these positions to
                // IndexToTechnologyExtraLowVoltageFieldBus would instead give IoControlled and
                // CanOpen.
                case TechnologyFieldbus.AS_i:
                    return 3;
                case TechnologyFieldbus.USS_Modbus_RTU:
                    return 4;
                default:
                    throw new ArgumentException("not valid TechnologyFieldbus value");
            }
        }

        /// <summary>
        /// Only accepts the six extra low voltage values. AS_i and USS_Modbus_RTU throw here even
        /// though they are valid TechnologyFieldbus members.
        /// </summary>
        public static int TechnologyExtraLowVoltageFieldBusToIndex(TechnologyFieldbus technologyFieldBus)
        {
            switch (technologyFieldBus)
            {
                // Any, Profinet and Profibus_dp return 0 to 2 in both reverse methods, so only
                // values from position 3 on show which list a position belongs to.
                case TechnologyFieldbus.Any:
                    return 0;
                case TechnologyFieldbus.Profinet:
                    return 1;
                case TechnologyFieldbus.Profibus_dp:
                    return 2;
                case TechnologyFieldbus.IoControlled:
                    return 3;
                case TechnologyFieldbus.CanOpen:
                    return 4;
                case TechnologyFieldbus.EtherCat:
                    return 5;
                default:
                    throw new ArgumentException("not valid TechnologyFieldbus value");
            }
        }

        /// <summary>
        /// Position 0 is Any, as in the fieldbus, motion control and speed control tables, and
        /// positions 1 and 2 are the two concrete brake options.
        /// </summary>
        public static TechnologyRegenerativeBrake IndexToTechnologyRegenerativeBrake(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyRegenerativeBrake.Any;
                case 1:
                    return TechnologyRegenerativeBrake.FeedbackMainSupply;
                case 2:
                    return TechnologyRegenerativeBrake.DissipateBrakeResistor;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Reverse of IndexToTechnologyRegenerativeBrake. Any value outside its three members
        /// throws.
        /// </summary>
        public static int TechnologyRegenerativeBrakeToIndex(TechnologyRegenerativeBrake technologyRegenerativeBrake)
        {
            switch (technologyRegenerativeBrake)
            {
                case TechnologyRegenerativeBrake.Any:
                    return 0;
                case TechnologyRegenerativeBrake.FeedbackMainSupply:
                    return 1;
                case TechnologyRegenerativeBrake.DissipateBrakeResistor:
                    return 2;
                default:
                    throw new ArgumentException("Not valid TechnologyRegenerativeBrake value");
            }
        }

        /// <summary>
        /// Four positions, 0 to 3, with NumericalControl last. The numerical control type has its
        /// own table in IndexToNumericalControlType.
        /// </summary>
        public static TechnologyMotionControl IndexToTechnologyMotionControl(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologyMotionControl.Any;
                case 1:
                    return TechnologyMotionControl.DriveControllerEpos;
                case 2:
                    return TechnologyMotionControl.PlcBased;
                case 3:
                    return TechnologyMotionControl.NumericalControl;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Reverse of IndexToTechnologyMotionControl, so NumericalControl gives 3, and 3 gives it
        /// back.
        /// </summary>
        public static int TechnologyMotionControlToIndex(TechnologyMotionControl technologyMotionControl)
        {
            switch (technologyMotionControl)
            {
                case TechnologyMotionControl.Any:
                    return 0;
                case TechnologyMotionControl.DriveControllerEpos:
                    return 1;
                case TechnologyMotionControl.PlcBased:
                    return 2;
                case TechnologyMotionControl.NumericalControl:
                    return 3;
                default:
                    throw new ArgumentException("Not valid TechnologyMotionControl value");
            }
        }

        /// <summary>
        /// CNCSolution takes position 0, so an unselected numerical control still has a valid index.
        /// Positions above 2 or below 0 throw.
        /// </summary>
        public static TechnologyNumericalControlType IndexToNumericalControlType(int value)
        {
            switch (value)
            {
                // This table has no Any entry, so position 0 is already a concrete type rather
                // than an open choice.
                case 0:
                    return TechnologyNumericalControlType.CNCSolution;
                case 1:
                    return TechnologyNumericalControlType.MachineSolutuionCustomizedUserInterface;
                case 2:
                    return TechnologyNumericalControlType.HighlyProductiveMachineTools;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Reverse of IndexToNumericalControlType, so CNCSolution gives 0 and
        /// HighlyProductiveMachineTools gives 2.
        /// </summary>
        public static int TechnologyNumericalControlTypeToIndex(TechnologyNumericalControlType value)
        {
            switch (value)
            {
                case TechnologyNumericalControlType.CNCSolution:
                    return 0;
                case TechnologyNumericalControlType.MachineSolutuionCustomizedUserInterface:
                    return 1;
                case TechnologyNumericalControlType.HighlyProductiveMachineTools:
                    return 2;
                default:
                    throw new ArgumentException("Not valid TechnologyNumericalControlType value");
            }
        }

        /// <summary>
        /// Six positions, 0 to 5. The three encoder-based modes take positions 3, 4 and 5 in the
        /// order listed.
        /// </summary>
        public static TechnologySpeedControlMode IndexToTechnologySpeedControlMode(int index)
        {
            switch (index)
            {
                case 0:
                    return TechnologySpeedControlMode.Any;
                case 1:
                    return TechnologySpeedControlMode.FrequencyControlled;
                case 2:
                    return TechnologySpeedControlMode.SensorlessSpeedControl;
                case 3:
                    return TechnologySpeedControlMode.SpeedControlWithEncoder;
                case 4:
                    return TechnologySpeedControlMode.SpeedControlWithEncoderVector;
                case 5:
                    return TechnologySpeedControlMode.SpeedControlWithEncoderServo;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Reverse of IndexToTechnologySpeedControlMode. For example, SpeedControlWithEncoderVector
        /// gives 4, which maps back to the same value.
        /// </summary>
        public static int TechnologySpeedControlModeToIndex(TechnologySpeedControlMode technologySpeedControlMode)
        {
            switch (technologySpeedControlMode)
            {
                case TechnologySpeedControlMode.Any:
                    return 0;
                case TechnologySpeedControlMode.FrequencyControlled:
                    return 1;
                case TechnologySpeedControlMode.SensorlessSpeedControl:
                    return 2;
                case TechnologySpeedControlMode.SpeedControlWithEncoder:
                    return 3;
                case TechnologySpeedControlMode.SpeedControlWithEncoderVector:
                    return 4;
                case TechnologySpeedControlMode.SpeedControlWithEncoderServo:
                    return 5;
                default:
                    throw new ArgumentException("Not valid TechnologySpeedControlMode value");
            }
        }

        /// <summary>
        /// Index -1 stands for LineModule.Irrelevant, matching the usual "no selection" index of a
        /// list control. Positions 0 to 2 map to Active, Smart and Basic. Any other index throws.
        /// </summary>
        public static LineModule IndexToToLineModule(int index)
        {
            switch (index)
            {
                case -1:
                    return LineModule.Irrelevant;
                case 0:
                    return LineModule.Active;
                case 1:
                    return LineModule.Smart;
                case 2:
                    return LineModule.Basic;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// LineModule.Irrelevant maps back to -1 so that no list entry appears selected. Every real module
        /// keeps a non-negative position.
        /// </summary>
        public static int LineModuleToIndex(LineModule lineModule)
        {
            switch (lineModule)
            {
                case LineModule.Active:
                    return 0;
                case LineModule.Smart:
                    return 1;
                case LineModule.Basic:
                    return 2;
                // Irrelevant is checked after the real modules, but case order in a switch has no
                // effect on the result. The -1 returned here is the only negative result in this
                // class.
                case LineModule.Irrelevant:
                    return -1;
                default:
                    throw new ArgumentException("Not valid LineModule value");
            }
        }

        /// <summary>
        /// Unlike IndexToToLineModule, no position stands for a missing choice here, so -1 throws.
        /// Active and Smart share names with LineModule members but belong to a different enum, and
        /// Maximum sits at 2, where LineModule has Basic.
        /// </summary>
        public static AlmRegulationMode IndexToAlmRegulationMode(int index)
        {
            switch (index)
            {
                case 0:
                    return AlmRegulationMode.Active;
                case 1:
                    return AlmRegulationMode.Smart;
                case 2:
                    return AlmRegulationMode.Maximum;
                default:
                    throw new ArgumentException("Not valid index value");
            }
        }

        /// <summary>
        /// Reverse of IndexToAlmRegulationMode, so Maximum gives 2, and 2 gives back Maximum.
        /// </summary>
        public static int AlmRegulationModeToIndex(AlmRegulationMode almRegulationMode)
        {
            switch (almRegulationMode)
            {
                case AlmRegulationMode.Active:
                    return 0;
                case AlmRegulationMode.Smart:
                    return 1;
                case AlmRegulationMode.Maximum:
                    return 2;
                default:
                    throw new ArgumentException("Not valid AlmRegulationMode value");
            }
        }

    }
}
