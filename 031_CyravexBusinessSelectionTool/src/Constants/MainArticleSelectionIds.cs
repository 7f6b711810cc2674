/*
 * Collects the string ids of selection filters and of their selectable values, each one built at
 * compile time from the shared MainArticleSelection prefix. Top-level constants name filters. Each
 * nested struct holds the value ids of one filter, formed as that filter's id, a dot and a value
 * tag, so MainVoltages.V400 is "MainArticleSelection.Netzspannung.400V" under MainVoltage.
 * GetSuffix reads the last dot-separated segment back out, which for a value id is its tag. The
 * class keeps no runtime state: it has only constants, nested constant holders and one static
 * helper.
 */
using System.Linq;

namespace Cyravex.Business.SelectionTool.Constants;

public static class MainArticleSelectionIds
{
    /// <summary>
    /// Private, so only the composed strings are visible outside, each being
    /// "MainArticleSelection." plus a tag. PropertyInfoIds spells the same strings out in full, so
    /// editing this prefix would leave those copies unequal.
    /// </summary>
    private const string Prefix = "MainArticleSelection";
    /// <summary>
    /// An interpolated string made only of constants is itself a constant, so each id can serve as
    /// a switch case label or an attribute argument.
    /// </summary>
    public const string AnalogOutput = $"{Prefix}.Analogausgang";
    public const string ConnectionTypeForAuxiliaryCurrentCircuit = $"{Prefix}.AnschlussartSteuerstromkreis";
    public const string ConnectionTypeForMainCurrentCircuit = $"{Prefix}.AnschlussartHauptstromkreis";
    public const string ControlSupplyVoltage = $"{Prefix}.Hardcoded_ControlSupplyVoltage";
    /// <summary>
    /// Control supply voltage ids come in three groups named AC, ACDC and DC in their tags. AC has
    /// a 50Hz and a 60Hz id, ACDC has AC50Hz, AC60Hz and DC ids, and DC has one.
    /// ControlSupplyVoltageType is the filter whose values sit in ControlSupplyVoltageTypes.
    /// </summary>
    public const string ControlSupplyVoltageAc50Hz = $"{Prefix}.ControlSupplyVoltageAC50Hz";
    public const string ControlSupplyVoltageAc60Hz = $"{Prefix}.ControlSupplyVoltageAC60Hz";
    public const string ControlSupplyVoltageAcDcAc50Hz = $"{Prefix}.ControlSupplyVoltageACDC_AC50Hz";
    public const string ControlSupplyVoltageAcDcAc60Hz = $"{Prefix}.ControlSupplyVoltageACDC_AC60Hz";
    public const string ControlSupplyVoltageAcDcDc = $"{Prefix}.ControlSupplyVoltageACDC_DC";
    public const string ControlSupplyVoltageDc = $"{Prefix}.ControlSupplyVoltageDC";
    public const string ControlSupplyVoltageType = $"{Prefix}.ControlSupplyVoltageType";
    /// <summary>
    /// Distinct from CurrentIecAc3At400V: this string is "Current_AC3_400V" without IEC.
    /// PropertyInfoIds lists this one under MotorStarterProtector and the IEC one under Contactor.
    /// </summary>
    public const string CurrentAc3At400V = $"{Prefix}.Current_AC3_400V";
    /// <summary>
    /// CurrentIec, CurrentUl, VoltageRange and several Motorleistung power bases have _Standard and
    /// _Wurzel3 variants. These end in the same two tags that the SwitchingTypes values carry, so
    /// GetSuffix(SwitchingTypes.Root3) returns "Wurzel3", the part of CurrentIecRoot3 after its
    /// last underscore.
    /// </summary>
    public const string CurrentIec = $"{Prefix}.Betriebsstrom_IEC";
    /// <summary>
    /// Each AC1 and AC3 current id ends with the same tag as the matching VoltagesIec value, e.g.
    /// CurrentIEC_AC3_400V and VoltageIEC.AC3_400V both end in AC3_400V.
    /// </summary>
    public const string CurrentIecAc1At1000V = $"{Prefix}.CurrentIEC_AC1_1000V";
    public const string CurrentIecAc1At230V = $"{Prefix}.CurrentIEC_AC1_230V";
    public const string CurrentIecAc1At400V = $"{Prefix}.CurrentIEC_AC1_400V";
    public const string CurrentIecAc1At690V = $"{Prefix}.CurrentIEC_AC1_690V";
    public const string CurrentIecAc3At1000V = $"{Prefix}.CurrentIEC_AC3_1000V";
    public const string CurrentIecAc3At230V = $"{Prefix}.CurrentIEC_AC3_230V";
    public const string CurrentIecAc3At400V = $"{Prefix}.CurrentIEC_AC3_400V";
    public const string CurrentIecAc3At500V = $"{Prefix}.CurrentIEC_AC3_500V";
    public const string CurrentIecAc3At690V = $"{Prefix}.CurrentIEC_AC3_690V";
    /// <summary>
    /// DC current ids cover DC1 and DC3 at 24V and 110V, each with 1Bahn, 2Bahn and 3Bahn endings.
    /// That makes twelve in all, matching the twelve DC values in VoltagesIec.
    /// </summary>
    public const string CurrentIecDc1At110V1CurrentPath = $"{Prefix}.CurrentIEC_DC1_110V_1Bahn";
    public const string CurrentIecDc1At110V2CurrentPaths = $"{Prefix}.CurrentIEC_DC1_110V_2Bahn";
    public const string CurrentIecDc1At110V3CurrentPaths = $"{Prefix}.CurrentIEC_DC1_110V_3Bahn";
    public const string CurrentIecDc1At24V1CurrentPath = $"{Prefix}.CurrentIEC_DC1_24V_1Bahn";
    public const string CurrentIecDc1At24V2CurrentPaths = $"{Prefix}.CurrentIEC_DC1_24V_2Bahn";
    public const string CurrentIecDc1At24V3CurrentPaths = $"{Prefix}.CurrentIEC_DC1_24V_3Bahn";
    public const string CurrentIecDc3At110V1CurrentPath = $"{Prefix}.CurrentIEC_DC3_110V_1Bahn";
    public const string CurrentIecDc3At110V2CurrentPaths = $"{Prefix}.CurrentIEC_DC3_110V_2Bahn";
    public const string CurrentIecDc3At110V3CurrentPaths = $"{Prefix}.CurrentIEC_DC3_110V_3Bahn";
    public const string CurrentIecDc3At24V1CurrentPath = $"{Prefix}.CurrentIEC_DC3_24V_1Bahn";
    public const string CurrentIecDc3At24V2CurrentPaths = $"{Prefix}.CurrentIEC_DC3_24V_2Bahn";
    public const string CurrentIecDc3At24V3CurrentPaths = $"{Prefix}.CurrentIEC_DC3_24V_3Bahn";
    public const string CurrentIecRoot3 = $"{Prefix}.Betriebsstrom_IEC_Wurzel3";
    public const string CurrentIecStandard = $"{Prefix}.Betriebsstrom_IEC_Standard";
    public const string CurrentRange = $"{Prefix}.CurrentRange";
    public const string CurrentUl = $"{Prefix}.Betriebsstrom_UL";
    /// <summary>
    /// UL ids carry ULCSA in the string although the C# names say Ul. Current exists only at 480V
    /// and 600V, while power exists at all four VoltagesUl voltages.
    /// </summary>
    public const string CurrentUlAt480V = $"{Prefix}.CurrentULCSA_480V";
    public const string CurrentUlAt600V = $"{Prefix}.CurrentULCSA_600V";
    public const string CurrentUlRoot3 = $"{Prefix}.Betriebsstrom_UL_Wurzel3";
    public const string CurrentUlStandard = $"{Prefix}.Betriebsstrom_UL_Standard";
    /// <summary>
    /// These three AusfuehrungDesElektrischenAnschlusses ids are the ones PropertyInfoIds calls
    /// TypeOfElectricalConnection (MotorStarterProtector) and ConnectionTypeFor...CurrentCircuit
    /// (Contactor). They are different strings from the ConnectionTypeFor...CurrentCircuit and
    /// TypeOfElectricalConnection ids in this class.
    /// </summary>
    public const string DesignOfElectricalConnectionType = $"{Prefix}.AusfuehrungDesElektrischenAnschlusses";
    public const string DesignOfElectricalConnectionTypeForAuxiliaryCurrentCircuit = $"{Prefix}.AusfuehrungDesElektrischenAnschlussesHilfsstromkreis";
    public const string DesignOfElectricalConnectionTypeForMainCurrentCircuit = $"{Prefix}.AusfuehrungDesElektrischenAnschlussesHauptstromkreis";
    public const string DesignOfSurgeSuppressor = $"{Prefix}.AusfuehrungDesUeberspannungsbegrenzers";
    public const string HideDirectMounting = $"{Prefix}.HideDirectMounting";
    public const string IdentificationIndicatorDesign = $"{Prefix}.IdentificationIndicatorDesign";
    public const string IecInfoText = $"{Prefix}.IecInfoText";
    public const string LongDistanceReset = $"{Prefix}.LongDistanceReset";
    /// <summary>
    /// Netzspannung is the filter under which the MainVoltages values sit. NetzspannungIEC and
    /// NetzspannungULCSA are separate filters for MainVoltagesIec and MainVoltagesUl, which
    /// PropertyInfoIds.MotorStarterProtector names UtilizationCategoryAndOperatingVoltage.
    /// </summary>
    public const string MainVoltage = $"{Prefix}.Netzspannung";
    public const string MainVoltageIec = $"{Prefix}.NetzspannungIEC";
    public const string MainVoltageUl = $"{Prefix}.NetzspannungULCSA";
    public const string MountingPosition = $"{Prefix}.Einbaulage";
    public const string MountingType = $"{Prefix}.MountingType";
    public const string NumberNcContacts = $"{Prefix}.NumberNCContacts";
    public const string NumberNoContacts = $"{Prefix}.NumberNOContacts";
    public const string NumberOfPoles = $"{Prefix}.Polzahl";
    public const string NumberSwitchers = $"{Prefix}.NumberSwitchers";
    public const string OperatingClass = $"{Prefix}.OperatingClass";
    /// <summary>
    /// Motorleistung power ids are keyed by the same voltage bands as MainVoltages. For example,
    /// Motorleistung_460_480 matches by text the tag 460_480V of MainVoltages.V460To480.
    /// </summary>
    public const string PowerAt110VTo120V = $"{Prefix}.Motorleistung_110_120";
    public const string PowerAt115V = $"{Prefix}.Motorleistung_115";
    public const string PowerAt200VTo208V = $"{Prefix}.Motorleistung_200_208";
    public const string PowerAt200VTo208VRoot3 = $"{Prefix}.Motorleistung_200_208_Wurzel3";
    public const string PowerAt200VTo208VStandard = $"{Prefix}.Motorleistung_200_208_Standard";
    public const string PowerAt220VTo230V = $"{Prefix}.Motorleistung_220_230";
    public const string PowerAt220VTo230VRoot3 = $"{Prefix}.Motorleistung_220_230_Wurzel3";
    public const string PowerAt220VTo230VStandard = $"{Prefix}.Motorleistung_220_230_Standard";
    public const string PowerAt230V = $"{Prefix}.Motorleistung_230";
    public const string PowerAt230VRoot3 = $"{Prefix}.Motorleistung_230_Wurzel3";
    public const string PowerAt230VStandard = $"{Prefix}.Motorleistung_230_Standard";
    public const string PowerAt400V = $"{Prefix}.Motorleistung_400";
    public const string PowerAt400VRoot3 = $"{Prefix}.Motorleistung_400_Wurzel3";
    public const string PowerAt400VStandard = $"{Prefix}.Motorleistung_400_Standard";
    public const string PowerAt460VTo480V = $"{Prefix}.Motorleistung_460_480";
    public const string PowerAt460VTo480VRoot3 = $"{Prefix}.Motorleistung_460_480_Wurzel3";
    public const string PowerAt460VTo480VStandard = $"{Prefix}.Motorleistung_460_480_Standard";
    public const string PowerAt500V = $"{Prefix}.Motorleistung_500";
    public const string PowerAt500VRoot3 = $"{Prefix}.Motorleistung_500_Wurzel3";
    public const string PowerAt500VStandard = $"{Prefix}.Motorleistung_500_Standard";
    public const string PowerAt575VTo600V = $"{Prefix}.Motorleistung_575_600";
    public const string PowerAt575VTo600VRoot3 = $"{Prefix}.Motorleistung_575_600_Wurzel3";
    public const string PowerAt575VTo600VStandard = $"{Prefix}.Motorleistung_575_600_Standard";
    public const string PowerAt690V = $"{Prefix}.Motorleistung_690";
    public const string PowerAt690VStandard = $"{Prefix}.Motorleistung_690_Standard";
    /// <summary>
    /// PowerIEC ids exist only for AC1 and AC3, not for the DC tags that the current ids also
    /// cover.
    /// </summary>
    public const string PowerIecAc1At1000V = $"{Prefix}.PowerIEC_AC1_1000V";
    public const string PowerIecAc1At230V = $"{Prefix}.PowerIEC_AC1_230V";
    public const string PowerIecAc1At400V = $"{Prefix}.PowerIEC_AC1_400V";
    public const string PowerIecAc1At690V = $"{Prefix}.PowerIEC_AC1_690V";
    public const string PowerIecAc3At1000V = $"{Prefix}.PowerIEC_AC3_1000V";
    public const string PowerIecAc3At230V = $"{Prefix}.PowerIEC_AC3_230V";
    public const string PowerIecAc3At400V = $"{Prefix}.PowerIEC_AC3_400V";
    public const string PowerIecAc3At500V = $"{Prefix}.PowerIEC_AC3_500V";
    public const string PowerIecAc3At690V = $"{Prefix}.PowerIEC_AC3_690V";
    public const string PowerUlAt208V = $"{Prefix}.PowerULCSA_208V";
    public const string PowerUlAt240V = $"{Prefix}.PowerULCSA_240V";
    public const string PowerUlAt480V = $"{Prefix}.PowerULCSA_480V";
    public const string PowerUlAt600V = $"{Prefix}.PowerULCSA_600V";
    public const string RatedCurrent = $"{Prefix}.RatedCurrent";
    /// <summary>
    /// Short-circuit ids end in AC plus one of 240V, 400V, 500V and 690V. PropertyInfoIds lists all
    /// four under MotorStarterProtector only.
    /// </summary>
    public const string ShortCircuitBreakingCapacityIecFenroMex240V = $"{Prefix}.KurzschlussausschaltvermoegenIEC_AC_240V";
    public const string ShortCircuitBreakingCapacityIecFenroMex400V = $"{Prefix}.KurzschlussausschaltvermoegenIEC_AC_400V";
    public const string ShortCircuitBreakingCapacityIecFenroMex500V = $"{Prefix}.KurzschlussausschaltvermoegenIEC_AC_500V";
    public const string ShortCircuitBreakingCapacityIecFenroMex690V = $"{Prefix}.KurzschlussausschaltvermoegenIEC_AC_690V";
    /// <summary>
    /// Size ("Size") and SizeGerman ("Baugroesse") are two different ids.
    /// PropertyInfoIds.OverloadRelay uses both, as SizeThermal and SizeElectronic. HrcFuseSystem
    /// uses Size, while Contactor and MotorStarterProtector use Baugroesse.
    /// </summary>
    public const string Size = $"{Prefix}.Size";
    public const string SizeGerman = $"{Prefix}.Baugroesse";
    /// <summary>
    /// Same string as PropertyInfoIds.Dalrilin.Standard; its two values are in the Standards
    /// struct.
    /// </summary>
    public const string Standard = $"{Prefix}.Standard";
    public const string SupplyVoltageAc = $"{Prefix}.SupplyVoltageAc";
    public const string SupplyVoltageDc = $"{Prefix}.SupplyVoltageDc";
    public const string SupplyVoltageType = $"{Prefix}.SupplyVoltageType";
    /// <summary>
    /// Schaltungsart is the filter for the SwitchingTypes values.
    /// </summary>
    public const string SwitchingType = $"{Prefix}.Schaltungsart";
    public const string TargetCurrent = $"{Prefix}.TargetCurrent";
    public const string ThermalOverloadTrigger = $"{Prefix}.EinstellbarerAnsprechwertStrom";
    public const string ThermistorProtectionEvaluation = $"{Prefix}.ThermistorschutzAuswertung";
    /// <summary>
    /// TripClass ("TripClass") and TripClassGerman ("Ausloeseklasse") differ:
    /// PropertyInfoIds.OverloadRelay uses the first and MotorStarterProtector the second.
    /// </summary>
    public const string TripClass = $"{Prefix}.TripClass";
    public const string TripClassGerman = $"{Prefix}.Ausloeseklasse";
    /// <summary>
    /// Not the same string as DesignOfElectricalConnectionType; PropertyInfoIds uses this one only
    /// for OverloadRelay.
    /// </summary>
    public const string TypeOfElectricalConnection = $"{Prefix}.TypeOfElectricalConnection";
    public const string TypeOfSwitch = $"{Prefix}.TypeOfSwitch";
    public const string UlInfoText = $"{Prefix}.UlInfoText";
    /// <summary>
    /// VoltageIEC is the filter for the VoltagesIec values. The two 3RA-tagged variants below are
    /// separate filters, each with a single AC3_400V value in its own struct.
    /// </summary>
    public const string VoltageIec = $"{Prefix}.VoltageIEC";
    public const string VoltageIec3RA213RA22 = $"{Prefix}.VoltageIEC_3RA213RA22";
    public const string VoltageIec3RA233RA24 = $"{Prefix}.VoltageIEC_3RA233RA24";
    public const string VoltageRange = $"{Prefix}.Spannungsbereich";
    public const string VoltageRangeRoot3 = $"{Prefix}.Spannungsbereich_Wurzel3";
    public const string VoltageRangeStandard = $"{Prefix}.Spannungsbereich_Standard";
    public const string VoltageUl = $"{Prefix}.VoltageULCSA";

    /// <summary>
    /// Returns the text after the last dot, e.g. "MainArticleSelection.Netzspannung.400V" gives
    /// "400V" and "MainArticleSelection.Standard" gives "Standard". A string without a dot comes
    /// back whole, a trailing dot yields an empty string, and null throws NullReferenceException.
    /// The filter is lost: VoltagesUl.V480 and MainVoltagesUl.V480 both give "480V".
    /// </summary>
    public static string GetSuffix(string filterId)
    {
        // Split returns at least one element for any non-null string, so Last never meets an empty
        // sequence. Last comes from System.Linq.
        return filterId.Split('.').Last();
    }

    /// <summary>
    /// Value ids of the ControlSupplyVoltageType filter. These structs only group constants and
    /// carry no instance data.
    /// </summary>
    public struct ControlSupplyVoltageTypes
    {
        public const string Ac = $"{Prefix}.ControlSupplyVoltageType.AC";
        public const string AcDc = $"{Prefix}.ControlSupplyVoltageType.ACDC";
        /// <summary>
        /// Ac_Dc and AcDc are two different strings: GetSuffix gives "AC/DC" for this one and
        /// "ACDC" for AcDc, so a comparison against one never matches the other.
        /// </summary>
        public const string Ac_Dc = $"{Prefix}.ControlSupplyVoltageType.AC/DC";
        public const string Dc = $"{Prefix}.ControlSupplyVoltageType.DC";
    }

    /// <summary>
    /// Ten value ids under MainVoltage. The tag after the last dot is the band, e.g. V575To600 ends
    /// in "575_600V".
    /// </summary>
    public struct MainVoltages
    {
        public const string V110To120 = $"{Prefix}.Netzspannung.110_120V";
        public const string V115 = $"{Prefix}.Netzspannung.115V";
        public const string V200To208 = $"{Prefix}.Netzspannung.200_208V";
        public const string V220To230 = $"{Prefix}.Netzspannung.220_230V";
        public const string V230 = $"{Prefix}.Netzspannung.230V";
        public const string V400 = $"{Prefix}.Netzspannung.400V";
        public const string V460To480 = $"{Prefix}.Netzspannung.460_480V";
        public const string V500 = $"{Prefix}.Netzspannung.500V";
        public const string V575To600 = $"{Prefix}.Netzspannung.575_600V";
        public const string V690 = $"{Prefix}.Netzspannung.690V";
    }

    /// <summary>
    /// Values of the NetzspannungIEC filter, only AC3 at four voltages. The same tags also end the
    /// matching AC3 ids in VoltagesIec, which sit under a different filter.
    /// </summary>
    public struct MainVoltagesIec
    {
        public const string Ac3At230V = $"{Prefix}.NetzspannungIEC.AC3_230V";
        public const string Ac3At400V = $"{Prefix}.NetzspannungIEC.AC3_400V";
        public const string Ac3At500V = $"{Prefix}.NetzspannungIEC.AC3_500V";
        public const string Ac3At690V = $"{Prefix}.NetzspannungIEC.AC3_690V";
    }

    public struct MainVoltagesUl
    {
        public const string V208 = $"{Prefix}.NetzspannungULCSA.208V";
        public const string V240 = $"{Prefix}.NetzspannungULCSA.240V";
        public const string V480 = $"{Prefix}.NetzspannungULCSA.480V";
        public const string V600 = $"{Prefix}.NetzspannungULCSA.600V";
    }

    /// <summary>
    /// The two values of the Standard filter. The UL one ends in "ULCSA", the tag used in the UL
    /// ids above.
    /// </summary>
    public struct Standards
    {
        public const string Iec = $"{Prefix}.Standard.IEC";
        public const string Ul = $"{Prefix}.Standard.ULCSA";
    }

    /// <summary>
    /// Values of the Schaltungsart filter. Their tags Standard and Wurzel3 are the endings of the
    /// _Standard and _Wurzel3 variant ids above.
    /// </summary>
    public struct SwitchingTypes
    {
        /// <summary>
        /// Inside this struct the bare name Standard means SwitchingTypes.Standard, not the outer
        /// filter id MainArticleSelectionIds.Standard, because this nested declaration hides it.
        /// </summary>
        public const string Standard = $"{Prefix}.Schaltungsart.Standard";
        public const string Root3 = $"{Prefix}.Schaltungsart.Wurzel3";
    }

    /// <summary>
    /// Values of the TypeOfSwitch filter. GetSuffix splits only on dots, so StarDeltaCombination
    /// yields "Stern-Dreieck-Kombination" with its hyphens kept.
    /// </summary>
    public struct TypeOfSwitches
    {
        public const string DirectStarter = $"{Prefix}.TypeOfSwitch.DirektStarter";
        public const string MotorProtection = $"{Prefix}.TypeOfSwitch.Motorschuetz";
        public const string MotorProtectionWithOverload = $"{Prefix}.TypeOfSwitch.MotorschuetzMitUeberlast";
        public const string ReversingCombination = $"{Prefix}.TypeOfSwitch.Wendekombination";
        public const string ReversingStarter = $"{Prefix}.TypeOfSwitch.Wendestarter";
        public const string StarDeltaCombination = $"{Prefix}.TypeOfSwitch.Stern-Dreieck-Kombination";
        public const string StarterCombination = $"{Prefix}.TypeOfSwitch.Starterkombination";
    }

    /// <summary>
    /// Twenty-one values of the VoltageIEC filter: four AC1, five AC3 and twelve DC. Each tag also
    /// ends the matching CurrentIEC id, and each AC tag ends the matching PowerIEC id.
    /// </summary>
    public struct VoltagesIec
    {
        public const string Ac1At1000V = $"{Prefix}.VoltageIEC.AC1_1000V";
        public const string Ac1At230V = $"{Prefix}.VoltageIEC.AC1_230V";
        public const string Ac1At400V = $"{Prefix}.VoltageIEC.AC1_400V";
        public const string Ac1At690V = $"{Prefix}.VoltageIEC.AC1_690V";
        public const string Ac3At1000V = $"{Prefix}.VoltageIEC.AC3_1000V";
        public const string Ac3At230V = $"{Prefix}.VoltageIEC.AC3_230V";
        public const string Ac3At400V = $"{Prefix}.VoltageIEC.AC3_400V";
        public const string Ac3At500V = $"{Prefix}.VoltageIEC.AC3_500V";
        public const string Ac3At690V = $"{Prefix}.VoltageIEC.AC3_690V";
        public const string Dc1At110V1CurrentPath = $"{Prefix}.VoltageIEC.DC1_110V_1Bahn";
        public const string Dc1At110V2CurrentPaths = $"{Prefix}.VoltageIEC.DC1_110V_2Bahn";
        public const string Dc1At110V3CurrentPaths = $"{Prefix}.VoltageIEC.DC1_110V_3Bahn";
        public const string Dc1At24V1CurrentPath = $"{Prefix}.VoltageIEC.DC1_24V_1Bahn";
        public const string Dc1At24V2CurrentPaths = $"{Prefix}.VoltageIEC.DC1_24V_2Bahn";
        public const string Dc1At24V3CurrentPaths = $"{Prefix}.VoltageIEC.DC1_24V_3Bahn";
        public const string Dc3At110V1CurrentPath = $"{Prefix}.VoltageIEC.DC3_110V_1Bahn";
        public const string Dc3At110V2CurrentPaths = $"{Prefix}.VoltageIEC.DC3_110V_2Bahn";
        public const string Dc3At110V3CurrentPaths = $"{Prefix}.VoltageIEC.DC3_110V_3Bahn";
        public const string Dc3At24V1CurrentPath = $"{Prefix}.VoltageIEC.DC3_24V_1Bahn";
        public const string Dc3At24V2CurrentPaths = $"{Prefix}.VoltageIEC.DC3_24V_2Bahn";
        public const string Dc3At24V3CurrentPaths = $"{Prefix}.VoltageIEC.DC3_24V_3Bahn";
    }

    /// <summary>
    /// Separate filter with one value. Its tag equals that of VoltagesIec.Ac3At400V, so GetSuffix
    /// cannot tell the two apart.
    /// </summary>
    public struct VoltagesIec3RA213RA22
    {
        public const string Ac3At400V = $"{Prefix}.VoltageIEC_3RA213RA22.AC3_400V";
    }

    public struct VoltagesIec3RA233RA24
    {
        public const string Ac3At400V = $"{Prefix}.VoltageIEC_3RA233RA24.AC3_400V";
    }

    public struct VoltagesUl
    {
        public const string V208 = $"{Prefix}.VoltageULCSA.208V";
        public const string V240 = $"{Prefix}.VoltageULCSA.240V";
        public const string V480 = $"{Prefix}.VoltageULCSA.480V";
        public const string V600 = $"{Prefix}.VoltageULCSA.600V";
    }
}
