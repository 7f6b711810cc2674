/*
 * Lists, for each product family under Dalrilin, the ids of the selection properties that family
 * offers, and merges them into one set through reflection. The static constructor seeds the set
 * with Standard, then adds the public const strings of Contactor, HrcFuseSystem,
 * MotorStarterProtector and OverloadRelay. Each value is a literal copy of a string in
 * MainArticleSelectionIds, often under a different member name, and nothing in code ties the two
 * together. The family classes hold only constants and no instance state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cyravex.Business.SelectionTool.DeviceCreation;

public static class PropertyInfoIds
{
    /// <summary>
    /// Ids is the union of Standard and the constants of the four listed families. A new family
    /// class joins the set only through a matching loop in the static constructor, because nested
    /// classes are not discovered on their own.
    /// </summary>
    public static class Dalrilin
    {
        /// <summary>
        /// Builds Ids once, on first access to Dalrilin. Each nested class contributes its public
        /// const strings. Ids repeated across families, such as "MainArticleSelection.Baugroesse"
        /// in Contactor, MotorStarterProtector and OverloadRelay, collapse into a single entry in
        /// the set.
        /// </summary>
        static Dalrilin()
        {
            // Standard is seeded first because it is declared on Dalrilin itself rather than in a
            // nested class, so GetFields never picks it up.
            HashSet<string> ids =
            [
                Standard,
            ];

            // HashSet.Add returns false and skips a string already present. For example,
            // "MainArticleSelection.NumberNCContacts" goes in here and is skipped again for
            // MotorStarterProtector, so the loop order does not change the contents.
            foreach (var id in GetFields<Contactor>())
            {
                ids.Add(id);
            }

            // HrcFuseSystem's MountingType and Size strings reappear in OverloadRelay and are
            // actually added only here.
            foreach (var id in GetFields<HrcFuseSystem>())
            {
                ids.Add(id);
            }

            // Most overlaps come from this family: its UL currents, contact counts, AC3 powers, UL
            // powers and Baugroesse size are already present from Contactor.
            foreach (var id in GetFields<MotorStarterProtector>())
            {
                ids.Add(id);
            }

            // OverloadRelay's TargetCurrent is already present from MotorStarterProtector. Its
            // TripClass string differs from MotorStarterProtector's, so both trip class ids end up
            // in the set.
            foreach (var id in GetFields<OverloadRelay>())
            {
                ids.Add(id);
            }

            // Assigned only after every family is added. As a getter-only auto-property, Ids can
            // be set nowhere but in this constructor.
            Ids = ids;
        }

        /// <summary>
        /// Membership uses the default string comparer, so Contains is ordinal and case-sensitive:
        /// "mainarticleselection.standard" is not found.
        /// </summary>
        public static ISet<string> Ids { get; }

        /// <summary>
        /// A const, so reading it in the static constructor needs no prior initialization; it
        /// equals MainArticleSelectionIds.Standard.
        /// </summary>
        public const string Standard = "MainArticleSelection.Standard";

        /// <summary>
        /// Yields the values of T's public static fields that are string constants. Private
        /// constants, fields of base types and fields of nested types are not included. A public
        /// static field that is not const makes GetRawConstantValue throw
        /// InvalidOperationException, which fails the whole static constructor and so every later
        /// access to Dalrilin.
        /// </summary>
        private static IEnumerable<string> GetFields<T>()
        {
            // OfType<string> drops public constants of other types, such as an int, instead of
            // failing. The sequence is lazy and is run by the constructor's foreach.
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static).Select(x => x.GetRawConstantValue()).OfType<string>();
        }

        /// <summary>
        /// Member names here can differ from MainArticleSelectionIds for the same string.
        /// ConnectionTypeForMainCurrentCircuit holds the
        /// DesignOfElectricalConnectionTypeForMainCurrentCircuit id, while the
        /// MainArticleSelectionIds member named ConnectionTypeForMainCurrentCircuit is a different
        /// string.
        /// </summary>
        public class Contactor
        {
            public const string ConnectionTypeForAuxiliaryCurrentCircuit = "MainArticleSelection.AusfuehrungDesElektrischenAnschlussesHilfsstromkreis";
            public const string ConnectionTypeForMainCurrentCircuit = "MainArticleSelection.AusfuehrungDesElektrischenAnschlussesHauptstromkreis";
            public const string ControlSupplyVoltageAc50Hz = "MainArticleSelection.ControlSupplyVoltageAC50Hz";
            public const string ControlSupplyVoltageAc60Hz = "MainArticleSelection.ControlSupplyVoltageAC60Hz";
            public const string ControlSupplyVoltageAcDcAc50Hz = "MainArticleSelection.ControlSupplyVoltageACDC_AC50Hz";
            public const string ControlSupplyVoltageAcDcAc60Hz = "MainArticleSelection.ControlSupplyVoltageACDC_AC60Hz";
            public const string ControlSupplyVoltageAcDcDc = "MainArticleSelection.ControlSupplyVoltageACDC_DC";
            public const string ControlSupplyVoltageDc = "MainArticleSelection.ControlSupplyVoltageDC";
            public const string ControlSupplyVoltageType = "MainArticleSelection.ControlSupplyVoltageType";
            public const string CurrentIecAc1At1000V = "MainArticleSelection.CurrentIEC_AC1_1000V";
            public const string CurrentIecAc1At230V = "MainArticleSelection.CurrentIEC_AC1_230V";
            public const string CurrentIecAc1At400V = "MainArticleSelection.CurrentIEC_AC1_400V";
            public const string CurrentIecAc1At690V = "MainArticleSelection.CurrentIEC_AC1_690V";
            public const string CurrentIecAc3At1000V = "MainArticleSelection.CurrentIEC_AC3_1000V";
            public const string CurrentIecAc3At230V = "MainArticleSelection.CurrentIEC_AC3_230V";
            public const string CurrentIecAc3At400V = "MainArticleSelection.CurrentIEC_AC3_400V";
            public const string CurrentIecAc3At500V = "MainArticleSelection.CurrentIEC_AC3_500V";
            public const string CurrentIecAc3At690V = "MainArticleSelection.CurrentIEC_AC3_690V";
            public const string CurrentIecDc1At110V1CurrentPath = "MainArticleSelection.CurrentIEC_DC1_110V_1Bahn";
            public const string CurrentIecDc1At110V2CurrentPaths = "MainArticleSelection.CurrentIEC_DC1_110V_2Bahn";
            public const string CurrentIecDc1At110V3CurrentPaths = "MainArticleSelection.CurrentIEC_DC1_110V_3Bahn";
            public const string CurrentIecDc1At24V1CurrentPath = "MainArticleSelection.CurrentIEC_DC1_24V_1Bahn";
            public const string CurrentIecDc1At24V2CurrentPaths = "MainArticleSelection.CurrentIEC_DC1_24V_2Bahn";
            public const string CurrentIecDc1At24V3CurrentPaths = "MainArticleSelection.CurrentIEC_DC1_24V_3Bahn";
            public const string CurrentIecDc3At110V1CurrentPath = "MainArticleSelection.CurrentIEC_DC3_110V_1Bahn";
            public const string CurrentIecDc3At110V2CurrentPaths = "MainArticleSelection.CurrentIEC_DC3_110V_2Bahn";
            public const string CurrentIecDc3At110V3CurrentPaths = "MainArticleSelection.CurrentIEC_DC3_110V_3Bahn";
            public const string CurrentIecDc3At24V1CurrentPath = "MainArticleSelection.CurrentIEC_DC3_24V_1Bahn";
            public const string CurrentIecDc3At24V2CurrentPaths = "MainArticleSelection.CurrentIEC_DC3_24V_2Bahn";
            public const string CurrentIecDc3At24V3CurrentPaths = "MainArticleSelection.CurrentIEC_DC3_24V_3Bahn";
            public const string CurrentUlAt480V = "MainArticleSelection.CurrentULCSA_480V";
            public const string CurrentUlAt600V = "MainArticleSelection.CurrentULCSA_600V";
            public const string DesignOfSurgeSuppressor = "MainArticleSelection.AusfuehrungDesUeberspannungsbegrenzers";
            public const string MountingPosition = "MainArticleSelection.Einbaulage";
            public const string NumberNcContacts = "MainArticleSelection.NumberNCContacts";
            public const string NumberNoContacts = "MainArticleSelection.NumberNOContacts";
            public const string NumberOfPoles = "MainArticleSelection.Polzahl";
            public const string PowerIecAc1At1000V = "MainArticleSelection.PowerIEC_AC1_1000V";
            public const string PowerIecAc1At230V = "MainArticleSelection.PowerIEC_AC1_230V";
            public const string PowerIecAc1At400V = "MainArticleSelection.PowerIEC_AC1_400V";
            public const string PowerIecAc1At690V = "MainArticleSelection.PowerIEC_AC1_690V";
            public const string PowerIecAc3At1000V = "MainArticleSelection.PowerIEC_AC3_1000V";
            public const string PowerIecAc3At230V = "MainArticleSelection.PowerIEC_AC3_230V";
            public const string PowerIecAc3At400V = "MainArticleSelection.PowerIEC_AC3_400V";
            public const string PowerIecAc3At500V = "MainArticleSelection.PowerIEC_AC3_500V";
            public const string PowerIecAc3At690V = "MainArticleSelection.PowerIEC_AC3_690V";
            public const string PowerUlAt208V = "MainArticleSelection.PowerULCSA_208V";
            public const string PowerUlAt240V = "MainArticleSelection.PowerULCSA_240V";
            public const string PowerUlAt480V = "MainArticleSelection.PowerULCSA_480V";
            public const string PowerUlAt600V = "MainArticleSelection.PowerULCSA_600V";
            /// <summary>
            /// Size here is the "Baugroesse" id (SizeGerman in MainArticleSelectionIds), not
            /// "MainArticleSelection.Size".
            /// </summary>
            public const string Size = "MainArticleSelection.Baugroesse";
            /// <summary>
            /// The VoltageIEC and VoltageULCSA filters, whose values are in
            /// MainArticleSelectionIds.VoltagesIec and VoltagesUl.
            /// </summary>
            public const string UtilizationCategoryAndOperatingVoltageIec = "MainArticleSelection.VoltageIEC";
            public const string UtilizationCategoryAndOperatingVoltageUl = "MainArticleSelection.VoltageULCSA";
        }

        /// <summary>
        /// Unlike Contactor, this family's Size is "MainArticleSelection.Size".
        /// </summary>
        public class HrcFuseSystem
        {
            public const string IdentificationIndicatorDesign = "MainArticleSelection.IdentificationIndicatorDesign";
            public const string MountingType = "MainArticleSelection.MountingType";
            public const string OperatingClass = "MainArticleSelection.OperatingClass";
            public const string RatedCurrent = "MainArticleSelection.RatedCurrent";
            public const string Size = "MainArticleSelection.Size";
            public const string SupplyVoltageAc = "MainArticleSelection.SupplyVoltageAc";
            public const string SupplyVoltageDc = "MainArticleSelection.SupplyVoltageDc";
            public const string SupplyVoltageType = "MainArticleSelection.SupplyVoltageType";
        }

        /// <summary>
        /// This family's voltage filters are NetzspannungIEC and NetzspannungULCSA, whereas
        /// Contactor's same-named members hold VoltageIEC and VoltageULCSA.
        /// </summary>
        public class MotorStarterProtector
        {
            public const string CurrentAc3At400V = "MainArticleSelection.Current_AC3_400V";
            public const string CurrentUlAt480V = "MainArticleSelection.CurrentULCSA_480V";
            public const string CurrentUlAt600V = "MainArticleSelection.CurrentULCSA_600V";
            public const string NumberNcContacts = "MainArticleSelection.NumberNCContacts";
            public const string NumberNoContacts = "MainArticleSelection.NumberNOContacts";
            public const string NumberSwitchers = "MainArticleSelection.NumberSwitchers";
            public const string PowerIecAc3At230V = "MainArticleSelection.PowerIEC_AC3_230V";
            public const string PowerIecAc3At400V = "MainArticleSelection.PowerIEC_AC3_400V";
            public const string PowerIecAc3At500V = "MainArticleSelection.PowerIEC_AC3_500V";
            public const string PowerIecAc3At690V = "MainArticleSelection.PowerIEC_AC3_690V";
            public const string PowerUlAt208V = "MainArticleSelection.PowerULCSA_208V";
            public const string PowerUlAt240V = "MainArticleSelection.PowerULCSA_240V";
            public const string PowerUlAt480V = "MainArticleSelection.PowerULCSA_480V";
            public const string PowerUlAt600V = "MainArticleSelection.PowerULCSA_600V";
            public const string ShortCircuitBreakingCapacityIecFenroMex240V = "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_240V";
            public const string ShortCircuitBreakingCapacityIecFenroMex400V = "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_400V";
            public const string ShortCircuitBreakingCapacityIecFenroMex500V = "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_500V";
            public const string ShortCircuitBreakingCapacityIecFenroMex690V = "MainArticleSelection.KurzschlussausschaltvermoegenIEC_AC_690V";
            public const string Size = "MainArticleSelection.Baugroesse";
            public const string TargetCurrent = "MainArticleSelection.TargetCurrent";
            public const string ThermalOverloadTrigger = "MainArticleSelection.EinstellbarerAnsprechwertStrom";
            /// <summary>
            /// The "Ausloeseklasse" id, not the "TripClass" id used by OverloadRelay.
            /// </summary>
            public const string TripClass = "MainArticleSelection.Ausloeseklasse";
            /// <summary>
            /// The AusfuehrungDesElektrischenAnschlusses id; OverloadRelay's member of the same
            /// name holds "MainArticleSelection.TypeOfElectricalConnection".
            /// </summary>
            public const string TypeOfElectricalConnection = "MainArticleSelection.AusfuehrungDesElektrischenAnschlusses";
            public const string TypeOfSwitch = "MainArticleSelection.TypeOfSwitch";
            public const string UtilizationCategoryAndOperatingVoltageIec = "MainArticleSelection.NetzspannungIEC";
            public const string UtilizationCategoryAndOperatingVoltageUl = "MainArticleSelection.NetzspannungULCSA";
        }

        public class OverloadRelay
        {
            public const string CurrentRange = "MainArticleSelection.CurrentRange";
            public const string HideDirectMounting = "MainArticleSelection.HideDirectMounting";
            public const string LongDistanceReset = "MainArticleSelection.LongDistanceReset";
            public const string MountingType = "MainArticleSelection.MountingType";
            /// <summary>
            /// Two size ids: SizeElectronic is "Baugroesse", shared with Contactor and
            /// MotorStarterProtector, and SizeThermal is "Size", shared with HrcFuseSystem.
            /// </summary>
            public const string SizeElectronic = "MainArticleSelection.Baugroesse";
            public const string SizeThermal = "MainArticleSelection.Size";
            public const string TargetCurrent = "MainArticleSelection.TargetCurrent";
            public const string TripClass = "MainArticleSelection.TripClass";
            public const string TypeOfElectricalConnection = "MainArticleSelection.TypeOfElectricalConnection";
        }
    }
}
