/*
 * Exposes UI text entries as read-only static string properties. Each property passes its own key
 * literal, together with the class member resourceCulture, to ResourceManager.GetString and
 * returns the result unchanged. No property stores a value, so every read performs a fresh lookup,
 * and the text a caller gets depends on the resource entries and on resourceCulture at the moment
 * of that read. The properties share only ResourceManager and resourceCulture and need no call
 * order among themselves. Any of them can be read at any time, in any sequence, by code that can
 * reach the class.
 */
namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        /// <summary>
        /// Every getter in this class follows the same pattern: the key literal is spelled exactly
        /// like the property name, and that match is kept by hand rather than with nameof. Renaming
        /// a property with a refactoring tool therefore leaves its lookup key as it was. Editing
        /// only the literal points the property at a different resource entry while the property
        /// keeps its old name.
        /// </summary>
        public static string ID_CertKC {
            get {
                // resourceCulture is read at call time, not captured once. Whatever value it holds
                // when this line runs is what the lookup receives, so if that value changes
                // between two reads, the same property can return different text for the same key.
                return ResourceManager.GetString("ID_CertKC", resourceCulture);
            }
        }
        /// <summary>
        /// This is the short companion of ID_CertKC, stored under its own key. The two lookups are
        /// independent, so a caller that shows both needs both entries present, and nothing here
        /// keeps the short text consistent with the long one.
        /// </summary>
        public static string ID_CertKC_Short {
            get {
                // Nothing checks what GetString gives back, so whatever it yields for a key with
                // no matching entry reaches the caller as is. Code that concatenates, measures or
                // compares the returned text meets that value directly.
                return ResourceManager.GetString("ID_CertKC_Short", resourceCulture);
            }
        }
        public static string ID_CertULR_CSA {
            get {
                return ResourceManager.GetString("ID_CertULR_CSA", resourceCulture);
            }
        }
        /// <summary>
        /// This pair follows the same long/short pattern as the KC entries, using an upper-case
        /// _Short suffix. The China grade entries further down use a lower-case _short suffix
        /// instead. Because the suffix is part of the literal passed unchanged, each resource entry
        /// name has to match its literal as written.
        /// </summary>
        public static string ID_CertULR_CSA_Short {
            get {
                return ResourceManager.GetString("ID_CertULR_CSA_Short", resourceCulture);
            }
        }
        /// <summary>
        /// This key begins with ChangeControl, without the d carried by the ID_Changed keys that
        /// follow. Each getter passes only its own literal, so the near-identical prefixes do not
        /// affect which entry a property asks for.
        /// </summary>
        public static string ID_ChangeControlUnitAssignment {
            get {
                return ResourceManager.GetString("ID_ChangeControlUnitAssignment", resourceCulture);
            }
        }
        /// <summary>
        /// The ID_Changed keys start here. None of these getters takes an argument, so any text
        /// that has to name a concrete article, option or value must be built by the caller around
        /// the string returned here.
        /// </summary>
        public static string ID_ChangedArticles {
            get {
                return ResourceManager.GetString("ID_ChangedArticles", resourceCulture);
            }
        }
        public static string ID_ChangedControlUnitOptions {
            get {
                return ResourceManager.GetString("ID_ChangedControlUnitOptions", resourceCulture);
            }
        }
        public static string ID_ChangedFreqConvOptions {
            get {
                return ResourceManager.GetString("ID_ChangedFreqConvOptions", resourceCulture);
            }
        }
        public static string ID_ChangedInstallationAltitude {
            get {
                return ResourceManager.GetString("ID_ChangedInstallationAltitude", resourceCulture);
            }
        }
        public static string ID_ChangedLineModuleOptions {
            get {
                return ResourceManager.GetString("ID_ChangedLineModuleOptions", resourceCulture);
            }
        }
        public static string ID_ChangedMotorOptions {
            get {
                return ResourceManager.GetString("ID_ChangedMotorOptions", resourceCulture);
            }
        }
        public static string ID_ChangedPortfolioSelectionData {
            get {
                return ResourceManager.GetString("ID_ChangedPortfolioSelectionData", resourceCulture);
            }
        }
        public static string ID_ChangedProductFilter {
            get {
                return ResourceManager.GetString("ID_ChangedProductFilter", resourceCulture);
            }
        }
        public static string ID_ChangedSupplySystem {
            get {
                return ResourceManager.GetString("ID_ChangedSupplySystem", resourceCulture);
            }
        }
        public static string ID_ChangedTerminalVoltage {
            get {
                return ResourceManager.GetString("ID_ChangedTerminalVoltage", resourceCulture);
            }
        }
        /// <summary>
        /// The ID_Chart_ keys start here. Each returns one whole entry, and no getter joins two
        /// entries, so any caption made from a quantity label, a separator and a unit is assembled
        /// by the code that reads these properties.
        /// </summary>
        public static string ID_Chart_Acceleration {
            get {
                return ResourceManager.GetString("ID_Chart_Acceleration", resourceCulture);
            }
        }
        public static string ID_Chart_Angle {
            get {
                return ResourceManager.GetString("ID_Chart_Angle", resourceCulture);
            }
        }
        /// <summary>
        /// The angular and linear variants (Acceleration, Jerk and Velocity, each with and without
        /// Angular_) are separate keys. The getter does not choose between them by axis type, so
        /// the caller has to pick the right property for rotary or linear motion.
        /// </summary>
        public static string ID_Chart_Angular_Acceleration {
            get {
                return ResourceManager.GetString("ID_Chart_Angular_Acceleration", resourceCulture);
            }
        }
        public static string ID_Chart_Angular_Jerk {
            get {
                return ResourceManager.GetString("ID_Chart_Angular_Jerk", resourceCulture);
            }
        }
        public static string ID_Chart_Angular_Velocity {
            get {
                return ResourceManager.GetString("ID_Chart_Angular_Velocity", resourceCulture);
            }
        }
        public static string ID_Chart_Distance {
            get {
                return ResourceManager.GetString("ID_Chart_Distance", resourceCulture);
            }
        }
        public static string ID_Chart_ElectricalTorque {
            get {
                return ResourceManager.GetString("ID_Chart_ElectricalTorque", resourceCulture);
            }
        }
        public static string ID_Chart_Force {
            get {
                return ResourceManager.GetString("ID_Chart_Force", resourceCulture);
            }
        }
        public static string ID_Chart_ForceOverVelocity {
            get {
                return ResourceManager.GetString("ID_Chart_ForceOverVelocity", resourceCulture);
            }
        }
        public static string ID_Chart_ForceVelocityOverTime {
            get {
                return ResourceManager.GetString("ID_Chart_ForceVelocityOverTime", resourceCulture);
            }
        }
        public static string ID_Chart_Jerk {
            get {
                return ResourceManager.GetString("ID_Chart_Jerk", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Chart_kW and ID_Chart_PInKiloWatts are two distinct keys with separate entries. This
        /// getter passes the literal with its lower-case k, and the resource entry has to carry the
        /// same spelling for the lookup to address it.
        /// </summary>
        public static string ID_Chart_kW {
            get {
                return ResourceManager.GetString("ID_Chart_kW", resourceCulture);
            }
        }
        public static string ID_Chart_LinearFeeder_Speed {
            get {
                return ResourceManager.GetString("ID_Chart_LinearFeeder_Speed", resourceCulture);
            }
        }
        public static string ID_Chart_PInKiloWatts {
            get {
                return ResourceManager.GetString("ID_Chart_PInKiloWatts", resourceCulture);
            }
        }
        public static string ID_Chart_Power {
            get {
                return ResourceManager.GetString("ID_Chart_Power", resourceCulture);
            }
        }
        /// <summary>
        /// Speed and Velocity variants sit side by side here, as PowerOverSpeed and
        /// PowerOverVelocity, and likewise TorqueOverSpeed and ForceOverVelocity. No getter maps
        /// one onto the other, so the caller's choice of property alone decides which entry is
        /// shown.
        /// </summary>
        public static string ID_Chart_PowerOverSpeed {
            get {
                return ResourceManager.GetString("ID_Chart_PowerOverSpeed", resourceCulture);
            }
        }
        public static string ID_Chart_PowerOverVelocity {
            get {
                return ResourceManager.GetString("ID_Chart_PowerOverVelocity", resourceCulture);
            }
        }
        public static string ID_Chart_PowerSpeedOverTime {
            get {
                return ResourceManager.GetString("ID_Chart_PowerSpeedOverTime", resourceCulture);
            }
        }
        public static string ID_Chart_PowerVelocityOverTime {
            get {
                return ResourceManager.GetString("ID_Chart_PowerVelocityOverTime", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Chart_SegmentSeparator and ID_Chart_Separator are looked up separately. Whether their
        /// texts match is decided only by the resource entries, so swapping one property for the
        /// other at a call site changes output without any compile-time sign.
        /// </summary>
        public static string ID_Chart_SegmentSeparator {
            get {
                return ResourceManager.GetString("ID_Chart_SegmentSeparator", resourceCulture);
            }
        }
        public static string ID_Chart_Separator {
            get {
                return ResourceManager.GetString("ID_Chart_Separator", resourceCulture);
            }
        }
        public static string ID_Chart_Speed {
            get {
                return ResourceManager.GetString("ID_Chart_Speed", resourceCulture);
            }
        }
        /// <summary>
        /// A time-axis caption built from ID_Chart_Time and ID_Chart_Unit_s costs two GetString
        /// calls each time it is built. For example, redrawing it ten times means twenty lookups,
        /// because neither property caches its result.
        /// </summary>
        public static string ID_Chart_Time {
            get {
                return ResourceManager.GetString("ID_Chart_Time", resourceCulture);
            }
        }
        public static string ID_Chart_Torque {
            get {
                return ResourceManager.GetString("ID_Chart_Torque", resourceCulture);
            }
        }
        public static string ID_Chart_TorqueOverSpeed {
            get {
                return ResourceManager.GetString("ID_Chart_TorqueOverSpeed", resourceCulture);
            }
        }
        public static string ID_Chart_TorqueSpeedOverTime {
            get {
                return ResourceManager.GetString("ID_Chart_TorqueSpeedOverTime", resourceCulture);
            }
        }
        public static string ID_Chart_Unit_s {
            get {
                return ResourceManager.GetString("ID_Chart_Unit_s", resourceCulture);
            }
        }
        public static string ID_Chart_Velocity {
            get {
                return ResourceManager.GetString("ID_Chart_Velocity", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Check, ID_CheckFCAgainstStallCurrent and the later
        /// ID_Command_SetCheckAgainstMotorStallCurrent are three unrelated keys as far as this code
        /// is concerned. Changing the text of one entry leaves the other two untouched.
        /// </summary>
        public static string ID_Check {
            get {
                return ResourceManager.GetString("ID_Check", resourceCulture);
            }
        }
        public static string ID_CheckFCAgainstStallCurrent {
            get {
                return ResourceManager.GetString("ID_CheckFCAgainstStallCurrent", resourceCulture);
            }
        }
        /// <summary>
        /// Four numbered grades, each with a long entry and a _short entry, make eight independent
        /// keys. These are separate properties rather than a lookup by number, so a caller that
        /// holds grade 3 must map that number itself to ID_ChinaGrade3 or ID_ChinaGrade3_short.
        /// </summary>
        public static string ID_ChinaGrade1 {
            get {
                return ResourceManager.GetString("ID_ChinaGrade1", resourceCulture);
            }
        }
        public static string ID_ChinaGrade1_short {
            get {
                return ResourceManager.GetString("ID_ChinaGrade1_short", resourceCulture);
            }
        }
        public static string ID_ChinaGrade2 {
            get {
                return ResourceManager.GetString("ID_ChinaGrade2", resourceCulture);
            }
        }
        public static string ID_ChinaGrade2_short {
            get {
                return ResourceManager.GetString("ID_ChinaGrade2_short", resourceCulture);
            }
        }
        public static string ID_ChinaGrade3 {
            get {
                return ResourceManager.GetString("ID_ChinaGrade3", resourceCulture);
            }
        }
        public static string ID_ChinaGrade3_short {
            get {
                return ResourceManager.GetString("ID_ChinaGrade3_short", resourceCulture);
            }
        }
        public static string ID_ChinaGrade4 {
            get {
                return ResourceManager.GetString("ID_ChinaGrade4", resourceCulture);
            }
        }
        public static string ID_ChinaGrade4_short {
            get {
                return ResourceManager.GetString("ID_ChinaGrade4_short", resourceCulture);
            }
        }
        public static string ID_Circumference {
            get {
                return ResourceManager.GetString("ID_Circumference", resourceCulture);
            }
        }
        /// <summary>
        /// The literal ID_CombindedCable is passed exactly as written. Changing its spelling in
        /// either the property name or the string, but not both, separates the two, and only the
        /// string decides which entry is fetched.
        /// </summary>
        public static string ID_CombindedCable {
            get {
                return ResourceManager.GetString("ID_CombindedCable", resourceCulture);
            }
        }
        /// <summary>
        /// The ID_Command_ keys start here. Like the rest, each is a plain getter, so reading one
        /// repeatedly, for example once per list row across 40 rows, performs one GetString call
        /// per read, 40 in that case.
        /// </summary>
        public static string ID_Command_AddAxisToMotionControl {
            get {
                return ResourceManager.GetString("ID_Command_AddAxisToMotionControl", resourceCulture);
            }
        }
        public static string ID_Command_AddLoad {
            get {
                return ResourceManager.GetString("ID_Command_AddLoad", resourceCulture);
            }
        }
        public static string ID_Command_AddMechanics {
            get {
                return ResourceManager.GetString("ID_Command_AddMechanics", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Command_AddMechanics and ID_Command_AddMechanincalSystem are two separate keys, each
        /// passed as spelled. A caller has to use the exact property whose entry holds the wanted
        /// text.
        /// </summary>
        public static string ID_Command_AddMechanincalSystem {
            get {
                return ResourceManager.GetString("ID_Command_AddMechanincalSystem", resourceCulture);
            }
        }
        public static string ID_Command_AddMotionProfile {
            get {
                return ResourceManager.GetString("ID_Command_AddMotionProfile", resourceCulture);
            }
        }
        public static string ID_Command_ChangeAxisName {
            get {
                return ResourceManager.GetString("ID_Command_ChangeAxisName", resourceCulture);
            }
        }
        public static string ID_Command_ChangeControlUnitType {
            get {
                return ResourceManager.GetString("ID_Command_ChangeControlUnitType", resourceCulture);
            }
        }
        public static string ID_Command_ChangedAdditionalConsumption {
            get {
                return ResourceManager.GetString("ID_Command_ChangedAdditionalConsumption", resourceCulture);
            }
        }
        public static string ID_Command_ChangedAdditionalInputSelection {
            get {
                return ResourceManager.GetString("ID_Command_ChangedAdditionalInputSelection", resourceCulture);
            }
        }
        public static string ID_Command_ChangedAirGap {
            get {
                return ResourceManager.GetString("ID_Command_ChangedAirGap", resourceCulture);
            }
        }
        public static string ID_Command_ChangedAxisType {
            get {
                return ResourceManager.GetString("ID_Command_ChangedAxisType", resourceCulture);
            }
        }
        public static string ID_Command_ChangedBrakeRequired {
            get {
                return ResourceManager.GetString("ID_Command_ChangedBrakeRequired", resourceCulture);
            }
        }
        public static string ID_Command_ChangedConstantLoadData {
            get {
                return ResourceManager.GetString("ID_Command_ChangedConstantLoadData", resourceCulture);
            }
        }
        public static string ID_Command_ChangedControlMethod {
            get {
                return ResourceManager.GetString("ID_Command_ChangedControlMethod", resourceCulture);
            }
        }
        public static string ID_Command_ChangedCoolingMethod {
            get {
                return ResourceManager.GetString("ID_Command_ChangedCoolingMethod", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Command_ChangedCoolingMethod and ID_Command_ChangedCoolingMethods differ only by a
        /// trailing s. Both return string, so swapping them at a call site compiles without
        /// complaint and simply shows the other entry's text.
        /// </summary>
        public static string ID_Command_ChangedCoolingMethods {
            get {
                return ResourceManager.GetString("ID_Command_ChangedCoolingMethods", resourceCulture);
            }
        }
        public static string ID_Command_ChangedDaisyChainSupply {
            get {
                return ResourceManager.GetString("ID_Command_ChangedDaisyChainSupply", resourceCulture);
            }
        }
        public static string ID_Command_ChangedElectricalBrakingRampData {
            get {
                return ResourceManager.GetString("ID_Command_ChangedElectricalBrakingRampData", resourceCulture);
            }
        }
        public static string ID_Command_ChangedEnergyEfficiency {
            get {
                return ResourceManager.GetString("ID_Command_ChangedEnergyEfficiency", resourceCulture);
            }
        }
        public static string ID_Command_ChangedGearbox {
            get {
                return ResourceManager.GetString("ID_Command_ChangedGearbox", resourceCulture);
            }
        }
        public static string ID_Command_ChangedGearboxProperties {
            get {
                return ResourceManager.GetString("ID_Command_ChangedGearboxProperties", resourceCulture);
            }
        }
        public static string ID_Command_ChangedGearLubricant {
            get {
                return ResourceManager.GetString("ID_Command_ChangedGearLubricant", resourceCulture);
            }
        }
        public static string ID_Command_ChangedGroupDriveSelection {
            get {
                return ResourceManager.GetString("ID_Command_ChangedGroupDriveSelection", resourceCulture);
            }
        }
        public static string ID_Command_ChangedHeatSinkProfilesNeeded {
            get {
                return ResourceManager.GetString("ID_Command_ChangedHeatSinkProfilesNeeded", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Command_ChangedImportedLoadCycleFile and ID_Command_ChangedImportedLoadFile are
        /// distinct keys. Code that reports a changed import has to pick the one that matches the
        /// kind of file involved, since the getter takes no hint.
        /// </summary>
        public static string ID_Command_ChangedImportedLoadCycleFile {
            get {
                return ResourceManager.GetString("ID_Command_ChangedImportedLoadCycleFile", resourceCulture);
            }
        }
        public static string ID_Command_ChangedImportedLoadFile {
            get {
                return ResourceManager.GetString("ID_Command_ChangedImportedLoadFile", resourceCulture);
            }
        }
        public static string ID_Command_ChangedInertiaClasses {
            get {
                return ResourceManager.GetString("ID_Command_ChangedInertiaClasses", resourceCulture);
            }
        }
        public static string ID_Command_ChangedInverterMounting {
            get {
                return ResourceManager.GetString("ID_Command_ChangedInverterMounting", resourceCulture);
            }
        }
        public static string ID_Command_ChangedLoadCharacteristicData {
            get {
                return ResourceManager.GetString("ID_Command_ChangedLoadCharacteristicData", resourceCulture);
            }
        }
        public static string ID_Command_ChangedLoadCycleData {
            get {
                return ResourceManager.GetString("ID_Command_ChangedLoadCycleData", resourceCulture);
            }
        }
        public static string ID_Command_ChangedLoadDistribution {
            get {
                return ResourceManager.GetString("ID_Command_ChangedLoadDistribution", resourceCulture);
            }
        }
        public static string ID_Command_ChangedLoadFactorsForSimpleSelection {
            get {
                return ResourceManager.GetString("ID_Command_ChangedLoadFactorsForSimpleSelection", resourceCulture);
            }
        }
        public static string ID_Command_ChangedMaxTraversingDistance {
            get {
                return ResourceManager.GetString("ID_Command_ChangedMaxTraversingDistance", resourceCulture);
            }
        }
        public static string ID_Command_ChangedMechanicsData {
            get {
                return ResourceManager.GetString("ID_Command_ChangedMechanicsData", resourceCulture);
            }
        }
        public static string ID_Command_ChangedMotionProfile {
            get {
                return ResourceManager.GetString("ID_Command_ChangedMotionProfile", resourceCulture);
            }
        }
        /// <summary>
        /// This key ends in Units, while ID_Command_ChangedMotionProfileUnit below ends in Unit.
        /// They are separate entries, and each literal has to keep its own ending to reach its own
        /// text.
        /// </summary>
        public static string ID_Command_ChangedMotionProfileBrakingRequirementsUnits {
            get {
                return ResourceManager.GetString("ID_Command_ChangedMotionProfileBrakingRequirementsUnits", resourceCulture);
            }
        }
        public static string ID_Command_ChangedMotionProfileUnit {
            get {
                return ResourceManager.GetString("ID_Command_ChangedMotionProfileUnit", resourceCulture);
            }
        }
        public static string ID_Command_ChangedMotorFrequency {
            get {
                return ResourceManager.GetString("ID_Command_ChangedMotorFrequency", resourceCulture);
            }
        }
        public static string ID_Command_ChangedMountingPosition {
            get {
                return ResourceManager.GetString("ID_Command_ChangedMountingPosition", resourceCulture);
            }
        }
        public static string ID_Command_ChangedNumberOfMotors {
            get {
                return ResourceManager.GetString("ID_Command_ChangedNumberOfMotors", resourceCulture);
            }
        }
        public static string ID_Command_ChangedOutputSide {
            get {
                return ResourceManager.GetString("ID_Command_ChangedOutputSide", resourceCulture);
            }
        }
        public static string ID_Command_ChangedOverloadChangeable {
            get {
                return ResourceManager.GetString("ID_Command_ChangedOverloadChangeable", resourceCulture);
            }
        }
        public static string ID_Command_ChangedPolesReferenceSpeed {
            get {
                return ResourceManager.GetString("ID_Command_ChangedPolesReferenceSpeed", resourceCulture);
            }
        }
        public static string ID_Command_ChangedPrecisionCoolerNeeded {
            get {
                return ResourceManager.GetString("ID_Command_ChangedPrecisionCoolerNeeded", resourceCulture);
            }
        }
        public static string ID_Command_ChangedPulseFrequency {
            get {
                return ResourceManager.GetString("ID_Command_ChangedPulseFrequency", resourceCulture);
            }
        }
        public static string ID_Command_ChangedRatedSpeeds {
            get {
                return ResourceManager.GetString("ID_Command_ChangedRatedSpeeds", resourceCulture);
            }
        }
        public static string ID_Command_ChangedReluctanceOptimizedFor {
            get {
                return ResourceManager.GetString("ID_Command_ChangedReluctanceOptimizedFor", resourceCulture);
            }
        }
        public static string ID_Command_ChangedSecondarySectionConfiguration {
            get {
                return ResourceManager.GetString("ID_Command_ChangedSecondarySectionConfiguration", resourceCulture);
            }
        }
        public static string ID_Command_ChangedSortingCriteria {
            get {
                return ResourceManager.GetString("ID_Command_ChangedSortingCriteria", resourceCulture);
            }
        }
        public static string ID_Command_ChangedSpeedRange {
            get {
                return ResourceManager.GetString("ID_Command_ChangedSpeedRange", resourceCulture);
            }
        }
        public static string ID_Command_ChangedTemperatureRiseClass {
            get {
                return ResourceManager.GetString("ID_Command_ChangedTemperatureRiseClass", resourceCulture);
            }
        }
        public static string ID_Command_ChangedVoltageConnection {
            get {
                return ResourceManager.GetString("ID_Command_ChangedVoltageConnection", resourceCulture);
            }
        }
        /// <summary>
        /// Tooltip keys are ordinary string entries like all the others. The getter does nothing
        /// specific to where the text appears, so the same property could feed a tooltip or any
        /// other label.
        /// </summary>
        public static string ID_Command_DCLink_AccumulatedCurrent_Tooltip {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_AccumulatedCurrent_Tooltip", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_AdditionalPowerChanged {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_AdditionalPowerChanged", resourceCulture);
            }
        }
        /// <summary>
        /// This key uses DcLink, while most neighbouring keys use DCLink. The literal is passed
        /// unchanged, so the resource entry must carry the same mixed casing, and a text search for
        /// one casing will not find keys written in the other.
        /// </summary>
        public static string ID_Command_DcLink_AddNewTotalPowerGroup {
            get {
                return ResourceManager.GetString("ID_Command_DcLink_AddNewTotalPowerGroup", resourceCulture);
            }
        }
        /// <summary>
        /// The maximum depth, height and width changes use three separate keys. A caller updating
        /// one dimension reads only the matching property, and the other two entries are not
        /// fetched.
        /// </summary>
        public static string ID_Command_DCLink_ArrangementMaxDepthChange {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_ArrangementMaxDepthChange", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_ArrangementMaxHeightChange {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_ArrangementMaxHeightChange", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_ArrangementMaxWidthChange {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_ArrangementMaxWidthChange", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_ArrangementOrderChange {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_ArrangementOrderChange", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_BrakingModulChanged {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_BrakingModulChanged", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_BrakingResistorChanged {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_BrakingResistorChanged", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_BrakingResistorNameChanged {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_BrakingResistorNameChanged", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_BrakingResistorsTableUnitChange {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_BrakingResistorsTableUnitChange", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_Clearance_Tooltip {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_Clearance_Tooltip", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_Current_Tooltip {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_Current_Tooltip", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_DeleteClearance {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_DeleteClearance", resourceCulture);
            }
        }
        /// <summary>
        /// This key pairs with ID_Command_DcLink_AddNewTotalPowerGroup as an add/delete couple.
        /// ID_Command_DcLink_MoveAxisBetweenTotalPowerGroup below shares the same DcLink casing.
        /// </summary>
        public static string ID_Command_DcLink_DeleteTotalPowerGroup {
            get {
                return ResourceManager.GetString("ID_Command_DcLink_DeleteTotalPowerGroup", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_InsertClearance {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_InsertClearance", resourceCulture);
            }
        }
        public static string ID_Command_DcLink_MoveAxisBetweenTotalPowerGroup {
            get {
                return ResourceManager.GetString("ID_Command_DcLink_MoveAxisBetweenTotalPowerGroup", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_PowerCalculationMethodChange {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_PowerCalculationMethodChange", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_PowerFactorsChange {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_PowerFactorsChange", resourceCulture);
            }
        }
        public static string ID_Command_DCLink_Selected_Connector_Device {
            get {
                return ResourceManager.GetString("ID_Command_DCLink_Selected_Connector_Device", resourceCulture);
            }
        }
        public static string ID_Command_DcLink_ShouldConsiderAdditionalPowersChange {
            get {
                return ResourceManager.GetString("ID_Command_DcLink_ShouldConsiderAdditionalPowersChange", resourceCulture);
            }
        }
        public static string ID_Command_DcLink_ShowPowerComponentsChange {
            get {
                return ResourceManager.GetString("ID_Command_DcLink_ShowPowerComponentsChange", resourceCulture);
            }
        }
        public static string ID_Command_DeleteConsumerGroup {
            get {
                return ResourceManager.GetString("ID_Command_DeleteConsumerGroup", resourceCulture);
            }
        }
        public static string ID_Command_DeleteDevice {
            get {
                return ResourceManager.GetString("ID_Command_DeleteDevice", resourceCulture);
            }
        }
        public static string ID_Command_DeleteLoad {
            get {
                return ResourceManager.GetString("ID_Command_DeleteLoad", resourceCulture);
            }
        }
        public static string ID_Command_DeleteMotionController {
            get {
                return ResourceManager.GetString("ID_Command_DeleteMotionController", resourceCulture);
            }
        }
        public static string ID_Command_DeleteMotionProfile {
            get {
                return ResourceManager.GetString("ID_Command_DeleteMotionProfile", resourceCulture);
            }
        }
        public static string ID_Command_DeleteSelectedMotor {
            get {
                return ResourceManager.GetString("ID_Command_DeleteSelectedMotor", resourceCulture);
            }
        }
        public static string ID_Command_DuplicateAxis {
            get {
                return ResourceManager.GetString("ID_Command_DuplicateAxis", resourceCulture);
            }
        }
        public static string ID_Command_ExtendedChecks {
            get {
                return ResourceManager.GetString("ID_Command_ExtendedChecks", resourceCulture);
            }
        }
        public static string ID_Command_RemoveAxisFromMotionControl {
            get {
                return ResourceManager.GetString("ID_Command_RemoveAxisFromMotionControl", resourceCulture);
            }
        }
        /// <summary>
        /// Each Remove...ConnectionSelection key here has a Set counterpart further down: brake,
        /// encoder, power and temperature under ID_Command_Set, and machine encoder under
        /// ID_CommandSet. They are distinct entries, so editing one text leaves its counterpart
        /// unchanged.
        /// </summary>
        public static string ID_Command_RemoveBrakeConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_RemoveBrakeConnectionSelection", resourceCulture);
            }
        }
        public static string ID_Command_RemoveEncoderConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_RemoveEncoderConnectionSelection", resourceCulture);
            }
        }
        public static string ID_Command_RemoveMachineEncoderConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_RemoveMachineEncoderConnectionSelection", resourceCulture);
            }
        }
        public static string ID_Command_RemovePowerConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_RemovePowerConnectionSelection", resourceCulture);
            }
        }
        public static string ID_Command_RemoveTemperatureConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_RemoveTemperatureConnectionSelection", resourceCulture);
            }
        }
        /// <summary>
        /// The Save keys differ only in their last word. With no argument to choose among them, the
        /// caller has to name the exact property for each kind of item it reports.
        /// </summary>
        public static string ID_Command_SaveDriveCliqAdditionalArticle {
            get {
                return ResourceManager.GetString("ID_Command_SaveDriveCliqAdditionalArticle", resourceCulture);
            }
        }
        public static string ID_Command_SaveDriveCliqConnection {
            get {
                return ResourceManager.GetString("ID_Command_SaveDriveCliqConnection", resourceCulture);
            }
        }
        public static string ID_Command_SaveDriveCliqHub {
            get {
                return ResourceManager.GetString("ID_Command_SaveDriveCliqHub", resourceCulture);
            }
        }
        public static string ID_Command_SaveTerminalModules {
            get {
                return ResourceManager.GetString("ID_Command_SaveTerminalModules", resourceCulture);
            }
        }
        public static string ID_Command_SetBrakeConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_SetBrakeConnectionSelection", resourceCulture);
            }
        }
        public static string ID_Command_SetCheckAgainstMotorStallCurrent {
            get {
                return ResourceManager.GetString("ID_Command_SetCheckAgainstMotorStallCurrent", resourceCulture);
            }
        }
        public static string ID_Command_SetControlElectronicsAssignedCPU {
            get {
                return ResourceManager.GetString("ID_Command_SetControlElectronicsAssignedCPU", resourceCulture);
            }
        }
        public static string ID_Command_SetControlUnitAssignedAxes {
            get {
                return ResourceManager.GetString("ID_Command_SetControlUnitAssignedAxes", resourceCulture);
            }
        }
        public static string ID_Command_SetCountryPreselection {
            get {
                return ResourceManager.GetString("ID_Command_SetCountryPreselection", resourceCulture);
            }
        }
        public static string ID_Command_SetEncoderConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_SetEncoderConnectionSelection", resourceCulture);
            }
        }
        public static string ID_Command_SetGearboxPortfolio {
            get {
                return ResourceManager.GetString("ID_Command_SetGearboxPortfolio", resourceCulture);
            }
        }
        public static string ID_Command_SetMotorPortfolio {
            get {
                return ResourceManager.GetString("ID_Command_SetMotorPortfolio", resourceCulture);
            }
        }
        public static string ID_Command_SetObjectEditorUnits {
            get {
                return ResourceManager.GetString("ID_Command_SetObjectEditorUnits", resourceCulture);
            }
        }
        public static string ID_Command_SetOptimalGearRatioOnly {
            get {
                return ResourceManager.GetString("ID_Command_SetOptimalGearRatioOnly", resourceCulture);
            }
        }
        public static string ID_Command_SetOutputPulseFrequencySelection {
            get {
                return ResourceManager.GetString("ID_Command_SetOutputPulseFrequencySelection", resourceCulture);
            }
        }
        public static string ID_Command_SetPowerConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_SetPowerConnectionSelection", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Command_SetPowerConnectionSelection and ID_Command_SetPowerConnSelection are two keys
        /// with two entries. ID_Command_SetSignalConnSelection below uses the shorter Conn form, so
        /// code searching for one spelling will not find the other.
        /// </summary>
        public static string ID_Command_SetPowerConnSelection {
            get {
                return ResourceManager.GetString("ID_Command_SetPowerConnSelection", resourceCulture);
            }
        }
        public static string ID_Command_SetRequiredPulseFrequency {
            get {
                return ResourceManager.GetString("ID_Command_SetRequiredPulseFrequency", resourceCulture);
            }
        }
        public static string ID_Command_SetSignalConnSelection {
            get {
                return ResourceManager.GetString("ID_Command_SetSignalConnSelection", resourceCulture);
            }
        }
        public static string ID_Command_SetSpeedLimitMaxInducedVoltageSelection {
            get {
                return ResourceManager.GetString("ID_Command_SetSpeedLimitMaxInducedVoltageSelection", resourceCulture);
            }
        }
        public static string ID_Command_SetTechnology {
            get {
                return ResourceManager.GetString("ID_Command_SetTechnology", resourceCulture);
            }
        }
        public static string ID_Command_SetTemperatureConnectionSelection {
            get {
                return ResourceManager.GetString("ID_Command_SetTemperatureConnectionSelection", resourceCulture);
            }
        }
        public static string ID_Command_VisitPortfolioSelection {
            get {
                return ResourceManager.GetString("ID_Command_VisitPortfolioSelection", resourceCulture);
            }
        }
        /// <summary>
        /// This key and the next have no underscore after Command, unlike the ID_Command_ keys
        /// above. A search for the prefix ID_Command_ misses both of them, though the getters
        /// behave the same as the rest.
        /// </summary>
        public static string ID_CommandSetMachineEncoderConnectionSelection {
            get {
                return ResourceManager.GetString("ID_CommandSetMachineEncoderConnectionSelection", resourceCulture);
            }
        }
        public static string ID_CommandSetMachineEncoderSegmentationType {
            get {
                return ResourceManager.GetString("ID_CommandSetMachineEncoderSegmentationType", resourceCulture);
            }
        }
        public static string ID_Concrete {
            get {
                return ResourceManager.GetString("ID_Concrete", resourceCulture);
            }
        }
        public static string ID_Configuration {
            get {
                return ResourceManager.GetString("ID_Configuration", resourceCulture);
            }
        }
        public static string ID_ConfigurationEngine_Reset {
            get {
                return ResourceManager.GetString("ID_ConfigurationEngine_Reset", resourceCulture);
            }
        }
        /// <summary>
        /// The configuration error keys return whole message texts. The getter hands back the
        /// stored string without formatting, so any value substitution, for example with
        /// string.Format, is the caller's job.
        /// </summary>
        public static string ID_ConfigurationErrorChangeConfigurationMessage {
            get {
                return ResourceManager.GetString("ID_ConfigurationErrorChangeConfigurationMessage", resourceCulture);
            }
        }
        public static string ID_ConfigurationErrorCpuStartMassage {
            get {
                return ResourceManager.GetString("ID_ConfigurationErrorCpuStartMassage", resourceCulture);
            }
        }
        public static string ID_ConfigurationErrorLineModuleSelectBaseTypeMessage {
            get {
                return ResourceManager.GetString("ID_ConfigurationErrorLineModuleSelectBaseTypeMessage", resourceCulture);
            }
        }
        /// <summary>
        /// The message box title is a separate entry from the messages around it. Showing a titled
        /// error means reading two properties, one for the title and one for the body, and so two
        /// lookups.
        /// </summary>
        public static string ID_ConfigurationErrorMessageBoxTitle {
            get {
                return ResourceManager.GetString("ID_ConfigurationErrorMessageBoxTitle", resourceCulture);
            }
        }
        public static string ID_ConfigurationErrorSelectBaseTypeMessage {
            get {
                return ResourceManager.GetString("ID_ConfigurationErrorSelectBaseTypeMessage", resourceCulture);
            }
        }
        public static string ID_Configure {
            get {
                return ResourceManager.GetString("ID_Configure", resourceCulture);
            }
        }
        public static string ID_ConnectedSignals {
            get {
                return ResourceManager.GetString("ID_ConnectedSignals", resourceCulture);
            }
        }
        public static string ID_Connection {
            get {
                return ResourceManager.GetString("ID_Connection", resourceCulture);
            }
        }
        public static string ID_Connection_Configurator_RecommendedLength {
            get {
                return ResourceManager.GetString("ID_Connection_Configurator_RecommendedLength", resourceCulture);
            }
        }
        /// <summary>
        /// ID_Connection_Delta and ID_Connection_Delta_Symbol are fetched separately. A caller that
        /// shows both the word and the symbol reads two properties, and the two texts are tied
        /// together only by the resource entries.
        /// </summary>
        public static string ID_Connection_Delta {
            get {
                return ResourceManager.GetString("ID_Connection_Delta", resourceCulture);
            }
        }
        public static string ID_Connection_Delta_Symbol {
            get {
                return ResourceManager.GetString("ID_Connection_Delta_Symbol", resourceCulture);
            }
        }
        /// <summary>
        /// The compiler does not check a key literal against the resource entries, so a getter
        /// whose key has no entry compiles just as readily as one that has. When adding a property
        /// like this one, give the new literal and its resource entry exactly the same name.
        /// </summary>
        public static string ID_Connection_Star {
            get {
                return ResourceManager.GetString("ID_Connection_Star", resourceCulture);
            }
        }
    }
}
