/*
 * Defines the accessory group identifiers as string constants on a struct, plus one property that
 * yields a fixed subset of the front connector identifiers in a set order. Because the members are
 * const, each value is copied into every assembly that uses it at compile time, so a changed value
 * reaches callers only after they are rebuilt. Code that compares against these identifiers sees
 * only the exact value text, so names and values cannot be assumed to follow one pattern.
 */
namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Only const members and one static property are declared, so an instance of this struct
    /// carries no data and every member is reached through the type name.
    /// </summary>
    public struct AccessoryGroupTypes
    {
        /// <summary>
        /// Base unit group identifiers. The value prefix is not uniform: some values start with
        /// ET200_SP_ and others with ET200_, and this does not follow the constant names, so each
        /// value has to be copied exactly rather than derived from its name.
        /// </summary>
        public const string Et200AccessoryGroupBaseUnitD0                       = "ET200_SP_AccessoryGroup_BaseUnit_D0";
        public const string Et200AccessoryGroupBaseUnitC0C1                     = "ET200_SP_AccessoryGroup_BaseUnit_C0_C1";
        public const string Et200AccessoryGroupBaseUnitAnalog                   = "ET200_AccessoryGroup_BaseUnit_Analog";
        public const string Et200AccessoryGroupBaseUnit15Mm                     = "ET200_AccessoryGroup_BaseUnit_15mm";
        public const string Et200AccessoryGroupBaseUnit20Mm                     = "ET200_AccessoryGroup_BaseUnit_20mm";
        public const string Et200AccessoryGroupBaseUnit20MmReserve              = "ET200_AccessoryGroup_BaseUnit_20mm_Reserve";
        public const string Et200AccessoryGroupBaseUnitDigital                  = "ET200_AccessoryGroup_BaseUnit_Digital";
        public const string Et200AccessoryGroupBaseUnitIoLink                   = "ET200_AccessoryGroup_BaseUnit_IOLink";
        public const string Et200AccessoryGroupBaseUnitU0                       = "ET200_SP_AccessoryGroup_BaseUnit_U0";
        public const string Et200AccessoryGroupBaseUnitPotDis                   = "ET200_SP_AccessoryGroup_BaseUnit_PotDis";
        /// <summary>
        /// These SIPLUS values are upper case, while the ET200S terminal values further down spell
        /// it Siplus; default string equality in C# is case sensitive, so the two spellings are
        /// different values.
        /// </summary>
        public const string Et200AccessoryGroupBaseUnitDigitalSiplus            = "ET200_AccessoryGroup_BaseUnit_Digital_SIPLUS";
        public const string Et200AccessoryGroupBaseUnitDigitalSiplusRail        = "ET200_AccessoryGroup_BaseUnit_Digital_SIPLUS_RAIL";
        public const string Et200AccessoryGroupBaseUnitDigitalRelaySiplus       = "ET200_AccessoryGroup_BaseUnit_Digital_Relay_SIPLUS";
        public const string Et200AccessoryGroupBaseUnitC0Siplus                 = "ET200_AccessoryGroup_BaseUnit_C0_SIPLUS";
        public const string Et200AccessoryGroupBaseUnitC0SiplusRail             = "ET200_AccessoryGroup_BaseUnit_C0_SIPLUS_RAIL";
        public const string Et200AccessoryGroupBaseUnitD0SiplusRail             = "ET200_AccessoryGroup_BaseUnit_D0_SIPLUS_RAIL";
        public const string Et200AccessoryGroupBaseUnitAnalogSiplus             = "ET200_AccessoryGroup_BaseUnit_Analog_SIPLUS";
        public const string Et200AccessoryGroupBaseUnitAnalogSiplusRail         = "ET200_AccessoryGroup_BaseUnit_Analog_SIPLUS_RAIL";
        public const string Et200AccessoryGroupBaseUnitDigitalRelay             = "ET200_AccessoryGroup_BaseUnit_Digital_Relay";


        /// <summary>
        /// The ET200AL values have no underscore between ET200 and AL, so they do not start with
        /// the ET200_ prefix used above.
        /// </summary>
        public const string Et200AlAccessoryGroupAnalog                         = "ET200AL_AccessoryGroup_AnalogModules";
        public const string Et200AlAccessoryGroupDigital                        = "ET200AL_AccessoryGroup_DigitalModules";
        public const string Et200AlAccessoryGroupIoLinkMaster                   = "ET200AL_AccessoryGroup_IoLinkMaster";

        /// <summary>
        /// Terminal module identifiers whose values, like their constant names, use the spelling
        /// Modul.
        /// </summary>
        public const string Et200IspTerminalModulEm                             = "ET200_ISP_TerminalModul_EM";
        public const string Et200IspTerminalModulIm                             = "ET200_ISP_TerminalModul_IM";
        public const string Et200IspTerminalModulPs230V                         = "ET200_ISP_TerminalModul_PS230V";
        public const string Et200IspTerminalModulPs24V                          = "ET200_ISP_TerminalModul_PS24V";
        public const string Et200IspTerminalModulRo                             = "ET200_ISP_TerminalModul_RO";

        /// <summary>
        /// The fail-safe constant has FailSafe in its name but Failsafe in its value.
        /// </summary>
        public const string Et200AccessoryGroupBaseUnitMotorstarter             = "ET200_AccessoryGroup_BaseUnit_Motorstarter";
        public const string Et200AccessoryGroupBaseUnitFailSafeMotorstarter     = "ET200_AccessoryGroup_BaseUnit_Failsafe_Motorstarter";
        public const string Et200AccessoryGroupBaseUnit30Mm                     = "ET200_AccessoryGroup_BaseUnit_30mm";

        public const string Et200AccessoryGroupBaseUnitAnalogThermo             = "ET200_AccessoryGroup_BaseUnit_Analog_Thermo";

        public const string Et200ProPlugSet                                     = "ET200_PRO_PlugSet";

        /// <summary>
        /// ET200S terminal identifiers. Several values differ only by a suffix such as _Block,
        /// _Siplus or Additional, so a prefix test such as StartsWith with one value also matches
        /// its longer variants; the plain Electronic value is a prefix of every other value in this
        /// group.
        /// </summary>
        public const string Et200STerminalElectronic                            = "ET200S_Terminal_Electronic";
        public const string Et200STerminalElectronic30Mm                        = "ET200S_Terminal_Electronic_30mm";
        public const string Et200STerminalElectronic30MmBlock                   = "ET200S_Terminal_Electronic_30mm_Block";
        public const string Et200STerminalElectronic30MmSiplusBlock             = "ET200S_Terminal_Electronic_30mm_Siplus_Block";
        public const string Et200STerminalElectronicAdditional                  = "ET200S_Terminal_Electronic_Additional";
        public const string Et200STerminalElectronicAiTcBlock                   = "ET200S_Terminal_Electronic_AiTc_Block";
        public const string Et200STerminalElectronicBlock                       = "ET200S_Terminal_Electronic_Block";
        public const string Et200STerminalElectronicSiplusBlock                 = "ET200S_Terminal_Electronic_Siplus_Block";
        public const string Et200STerminalElectronicUniversal                   = "ET200S_Terminal_Electronic_Universal";
        public const string Et200STerminalElectronicUniversalAdditional         = "ET200S_Terminal_Electronic_UniversalAdditional";
        public const string Et200STerminalElectronicUniversalAdditionalBlock    = "ET200S_Terminal_Electronic_UniversalAdditional_Block";
        public const string Et200STerminalElectronicUniversalAdditionalSiplus   = "ET200S_Terminal_Electronic_UniversalAdditional_Siplus";
        /// <summary>
        /// The declaration is split over two lines only for width; the value is a single literal.
        /// </summary>
        public const string Et200STerminalElectronicUniversalAdditionalSiplusBlock
                                                                                = "ET200S_Terminal_Electronic_UniversalAdditional_Siplus_Block";

        /// <summary>
        /// The PowerElectronic values append Profisafe and Siplus without an underscore, unlike the
        /// electronic terminal values above.
        /// </summary>
        public const string Et200STerminalPowerElectronic                       = "ET200S_Terminal_PowerElectronic";
                public const string Et200STerminalPowerElectronicProfisafe      = "ET200S_Terminal_PowerElectronicProfisafe";
        public const string Et200STerminalPowerElectronicSiplus                 = "ET200S_Terminal_PowerElectronicSiplus";

        /// <summary>
        /// Motor starter terminals come in a direct and a reverse group of three, each with
        /// Failsafe, HighFeature or Standard appended without a separator.
        /// </summary>
        public const string Et200STerminalMotorstarterDirectFailsafe            = "ET200S_Terminal_MotorstarterDirectFailsafe";
        public const string Et200STerminalMotorstarterDirectHighFeature         = "ET200S_Terminal_MotorstarterDirectHighFeature";
        public const string Et200STerminalMotorstarterDirectStandard            = "ET200S_Terminal_MotorstarterDirectStandard";

        public const string Et200STerminalMotorstarterReverseFailsafe           = "ET200S_Terminal_MotorstarterReverseFailsafe";
        public const string Et200STerminalMotorstarterReverseHighFeature        = "ET200S_Terminal_MotorstarterReverseHighFeature";
        public const string Et200STerminalMotorstarterReverseStandard           = "ET200S_Terminal_MotorstarterReverseStandard";

        public const string Et200STerminalPowerMotorstarterF3F4                 = "ET200S_Terminal_PowerMotorstarterF3_F4";

        /// <summary>
        /// Front connector identifiers. A value ending in _50Pol extends the value without that
        /// suffix, so these are prefixes of one another too; for example the Input_20 value is a
        /// prefix of the Input_20_50Pol value.
        /// </summary>
        public const string Et200MpS71500FrontConnector                                 = "ET200_MP_S7_1500_FrontConnector";
        public const string Et200MpS71500FrontConnectorTopConnectInput20                = "ET200_MP_S7_1500_FrontConnector_TopConnect_Input_20";
        public const string Et200MpS71500FrontConnectorTopConnectInput2050Pol           = "ET200_MP_S7_1500_FrontConnector_TopConnect_Input_20_50Pol";
        public const string Et200MpS71500FrontConnectorTopConnectInputNoLed20           = "ET200_MP_S7_1500_FrontConnector_TopConnect_InputNoLed_20";
        /// <summary>
        /// This identifier sits among the front connectors but does not share their ET200_MP_
        /// prefix.
        /// </summary>
        public const string Et200EcoPnTerminalmodule                                    = "ET200_ECOPN_Terminalmodule";
        public const string Et200MpS71500FrontConnectorTopConnectInput40                = "ET200_MP_S7_1500_FrontConnector_TopConnect_Input_40";
        public const string Et200MpS71500FrontConnectorTopConnectInput4050Pol           = "ET200_MP_S7_1500_FrontConnector_TopConnect_Input_40_50Pol";
        public const string Et200MpS71500FrontConnectorTopConnectOutput                 = "ET200_MP_S7_1500_FrontConnector_TopConnect_Output";
        public const string Et200MpS71500FrontConnectorTopConnectOutput20               = "ET200_MP_S7_1500_FrontConnector_TopConnect_Output_20";
        public const string Et200MpS71500FrontConnectorTopConnectOutput2050Pol          = "ET200_MP_S7_1500_FrontConnector_TopConnect_Output_20_50Pol";
        public const string Et200MpS71500FrontConnectorTopConnectOutput40               = "ET200_MP_S7_1500_FrontConnector_TopConnect_Output_40";
        public const string Et200MpS71500FrontConnectorTopConnectOutput4050Pol          = "ET200_MP_S7_1500_FrontConnector_TopConnect_Output_40_50Pol";
        public const string Et200MpS71500FrontConnectorTopConnectAnalog                 = "ET200_MP_S7_1500_FrontConnector_TopConnect_Analog";
        public const string Et200MpS71500FrontConnectorTopConnectAnalog2050Pol          = "ET200_MP_S7_1500_FrontConnector_TopConnect_Analog_20_50Pol";
        public const string Et200MpS71500FrontConnectorTopConnectAnalog4050Pol          = "ET200_MP_S7_1500_FrontConnector_TopConnect_Analog_40_50Pol";
        public const string Et200MpS71500FrontConnectorTopConnectAnalog4050Pol8Channel  = "ET200_MP_S7_1500_FrontConnector_TopConnect_Analog_40_50Pol_8Channel";

        /// <summary>
        /// This connector value starts with S7_400_ rather than ET200_MP_, and it is not part of
        /// the front connector sequence below.
        /// </summary>
        public const string S7400SmFrontConnectorTopConnect                     = "S7_400_SM_FrontConnector_TopConnect";

        /// <summary>
        /// There are two micro memory card identifiers, this one with the S7_400_ prefix and
        /// S71500MicroMemoryCard with S7_1500_.
        /// </summary>
        public const string S7400MicroMemoryCard                               = "S7_400_MicroMemoryCard";

        public const string SimocodeCableSelection                              = "SIMOCODE_PRO_CableSelection";
        /// <summary>
        /// Unlike most constants here, this value is not a spelled-out form of the constant's name,
        /// so a search by the name will not find the value text.
        /// </summary>
        public const string SimocodeCurrentVoltageMeasuring                     = "SIMOCODE_PRO_V_StromSpannungserfassungsmodul";

        public const string S71200AccessoryGroupMemoryCardSignalBoardSiplus     = "S71200_AccessoryGroup_MemoryCard_SignalBoard_SIPLUS";

        public const string S71500MicroMemoryCard                               = "S7_1500_MicroMemoryCard";

        /// <summary>
        /// The four CPU groups add _LWL, _SIPLUS or _LWL_SIPLUS to the base CPU value.
        /// </summary>
        public const string Et200SpAccessoryGroupCpu                            = "ET200_SP_AccessoryGroup_CPU";
        public const string Et200SpAccessoryGroupCpuSiplus                      = "ET200_SP_AccessoryGroup_CPU_SIPLUS";
        public const string Et200SpAccessoryGroupCpuLwlSiplus                   = "ET200_SP_AccessoryGroup_CPU_LWL_SIPLUS";
        public const string Et200SpAccessoryGroupCpuLwl                         = "ET200_SP_AccessoryGroup_CPU_LWL";

        public const string Et200ProTerminalmoduleEm17                          = "ET200_PRO_Terminalmodule_EM_17";

        /// <summary>
        /// The two open controller constants leave the word Group out of their names, although
        /// their values contain AccessoryGroup.
        /// </summary>
        public const string Et200SpAccessoryOpenController                      = "ET200_SP_AccessoryGroup_OpenController";
        public const string Et200SpAccessorySiplusOpenController                = "ET200_SP_AccessoryGroup_OpenController_SIPLUS";

        /// <summary>
        /// Terminal block identifiers; the plain value is a prefix of each suffixed one. The last
        /// constant's value contains a hyphen, F-DI_DQ, which a C# identifier cannot contain, so
        /// its name uses an underscore there.
        /// </summary>
        public const string Et200SpHaTerminalblock                              = "ET200_SP_HA_Terminalblock";
        public const string Et200SpHaTerminalblock_H1                           = "ET200_SP_HA_Terminalblock_H1";
        public const string Et200SpHaTerminalblock_K0                           = "ET200_SP_HA_Terminalblock_K0";
        public const string Et200SpHaTerminalblock_H1_P0                        = "ET200_SP_HA_Terminalblock_H1_P0";
        public const string Et200SpHaTerminalblock_H1_N0                        = "ET200_SP_HA_Terminalblock_H1_N0";
        public const string Et200SpHaTerminalblock_F_DI_DQ                      = "ET200_SP_HA_Terminalblock_F-DI_DQ";

        public const string SidoorMotors                                        = "SIDOOR_Motors";

        /// <summary>
        /// Yields seven front connector identifiers in this order: the Input_20, InputNoLed_20 and
        /// Input_40 values, then the Output, Output_20 and Output_40 values, then the plain Analog
        /// value. It leaves out the bare front connector value, the 8Channel value and every _50Pol
        /// value. Because it is an iterator, each access builds a new enumerator, and values are
        /// produced only as the caller enumerates.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<string> Et200MpS71500FrontConnectors
        {
            get
            {
                yield return Et200MpS71500FrontConnectorTopConnectInput20;
                yield return Et200MpS71500FrontConnectorTopConnectInputNoLed20;
                yield return Et200MpS71500FrontConnectorTopConnectInput40;
                yield return Et200MpS71500FrontConnectorTopConnectOutput;
                yield return Et200MpS71500FrontConnectorTopConnectOutput20;
                yield return Et200MpS71500FrontConnectorTopConnectOutput40;
                yield return Et200MpS71500FrontConnectorTopConnectAnalog;
            }
        }
    }
}
