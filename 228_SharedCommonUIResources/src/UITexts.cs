/*
 * Exposes localized interface text as static, read-only string properties. Each getter hands one
 * fixed key and the class's shared resourceCulture value to ResourceManager.GetString and returns
 * what that call yields, keeping no copy of its own. The properties share only those two members
 * and never call one another, so they can be read in any order and from anywhere without an
 * instance. Because nothing is stored, the culture in effect at the moment of each read decides
 * which translation a caller gets.
 */
namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        public static string ID_OilTemperature {
            get {
                // The string literal, not the property name, is what the lookup uses. Here both
                // read ID_OilTemperature, but the compiler does not check that they agree.
                // Renaming only one side still builds, and the mismatch shows up only as a failed
                // lookup at run time.
                return ResourceManager.GetString("ID_OilTemperature", resourceCulture);
            }
        }
        
        public static string ID_OneExtensionCable {
            get {
                // The getter adds no fallback text and no null check. If no entry matches
                // "ID_OneExtensionCable" for the requested culture, the caller receives whatever
                // GetString returns in that case, so code that binds this value to a control
                // should tolerate that result.
                return ResourceManager.GetString("ID_OneExtensionCable", resourceCulture);
            }
        }
        
        public static string ID_OnePerSecondSquared {
            get {
                // Any exception raised inside the lookup reaches the caller unchanged, because the
                // accessor has no handler. A static field initializer that reads this property
                // would fail along with the lookup.
                return ResourceManager.GetString("ID_OnePerSecondSquared", resourceCulture);
            }
        }
        
        /// <summary>
        /// Keys keep their exact spelling, including underscores. "ID_Open_Filter" and a name such
        /// as "ID_OpenFilter" would be two unrelated entries, so a translation must be stored under
        /// this literal character for character.
        /// </summary>
        public static string ID_Open_Filter {
            get {
                return ResourceManager.GetString("ID_Open_Filter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The property has only a getter, so callers cannot overwrite the text. Changing what it
        /// shows means editing the resource entry for "ID_OpenCircuitVentilation" in each culture,
        /// not this code.
        /// </summary>
        public static string ID_OpenCircuitVentilation {
            get {
                return ResourceManager.GetString("ID_OpenCircuitVentilation", resourceCulture);
            }
        }
        
        public static string ID_Operating_Conditions {
            // Each read is a fresh lookup rather than a cached field. If resourceCulture changes
            // between two reads of ID_Operating_Conditions, the first read returns text for the
            // old culture and the second for the new one.
            get {
                return ResourceManager.GetString("ID_Operating_Conditions", resourceCulture);
            }
        }
        
        public static string ID_OperatingFrequencyHour {
            // ID_OperatingFrequencyHour and ID_OperationsPerHour further down are separate keys
            // with separate entries. Nothing here links them, so editing one leaves the other as
            // it was.
            get {
                return ResourceManager.GetString("ID_OperatingFrequencyHour", resourceCulture);
            }
        }
        
        public static string ID_Operation {
            get {
                return ResourceManager.GetString("ID_Operation", resourceCulture);
            }
        }
        
        public static string ID_OperationPoint {
            // ID_OperationPoint and ID_OperationPoints are distinct entries. This class applies no
            // plural rule and reads no count, so code that shows one point or several must pick
            // the matching property itself.
            get {
                return ResourceManager.GetString("ID_OperationPoint", resourceCulture);
            }
        }
        
        public static string ID_OperationPoints {
            get {
                return ResourceManager.GetString("ID_OperationPoints", resourceCulture);
            }
        }
        
        public static string ID_OperationsPerHour {
            get {
                return ResourceManager.GetString("ID_OperationsPerHour", resourceCulture);
            }
        }
        
        public static string ID_OptimalRatioOnly {
            // The returned text is passed on exactly as the lookup produced it. No trimming, case
            // change or formatting happens here, so placeholders or punctuation stored in the
            // entry reach the caller intact.
            get {
                return ResourceManager.GetString("ID_OptimalRatioOnly", resourceCulture);
            }
        }
        
        public static string ID_Optimization {
            get {
                return ResourceManager.GetString("ID_Optimization", resourceCulture);
            }
        }
        
        public static string ID_OptimizedFor {
            // Like every accessor in the class, this one takes no arguments. Any value that has to
            // appear inside the text, such as a target quantity, must be combined with the result
            // by the caller.
            get {
                return ResourceManager.GetString("ID_OptimizedFor", resourceCulture);
            }
        }
        
        public static string ID_Optional_Values {
            get {
                return ResourceManager.GetString("ID_Optional_Values", resourceCulture);
            }
        }
        
        public static string ID_OrderList_24VTerminalAdapters {
            // The ID_OrderList_ prefix shared by the next few keys is only part of each name. No
            // member lists or loops over the group, and adding a key with that prefix does nothing
            // until a property or caller reads it by name.
            get {
                return ResourceManager.GetString("ID_OrderList_24VTerminalAdapters", resourceCulture);
            }
        }
        
        public static string ID_OrderList_BrakingModule {
            get {
                return ResourceManager.GetString("ID_OrderList_BrakingModule", resourceCulture);
            }
        }
        
        public static string ID_OrderList_DCLinkAccessories {
            get {
                return ResourceManager.GetString("ID_OrderList_DCLinkAccessories", resourceCulture);
            }
        }
        
        public static string ID_OrderList_DriveCliq {
            // ID_OrderList_DriveCliq is looked up with exactly that mixed casing. The entry name
            // in every culture has to follow it, whatever case the displayed text uses.
            get {
                return ResourceManager.GetString("ID_OrderList_DriveCliq", resourceCulture);
            }
        }
        
        public static string ID_Ordernumber {
            // ID_Ordernumber sits beside the ID_OrderList_ keys but shares no code path with them.
            // Each of those properties performs its own independent call.
            get {
                return ResourceManager.GetString("ID_Ordernumber", resourceCulture);
            }
        }
        
        public static string ID_OutputFrequency {
            get {
                return ResourceManager.GetString("ID_OutputFrequency", resourceCulture);
            }
        }
        
        public static string ID_OutputFrequencyAtContinuous {
            // ID_OutputFrequencyAtContinuous and ID_OutputFrequencyAtMaxSpeed share a base name
            // with ID_OutputFrequency, yet each is read from its own key. Changing the wording of
            // the base entry does not carry over to the two longer ones.
            get {
                return ResourceManager.GetString("ID_OutputFrequencyAtContinuous", resourceCulture);
            }
        }
        
        public static string ID_OutputFrequencyAtMaxSpeed {
            get {
                return ResourceManager.GetString("ID_OutputFrequencyAtMaxSpeed", resourceCulture);
            }
        }
        
        public static string ID_OutputPulseFrequency {
            // Every getter passes the same resourceCulture member as the second argument. Setting
            // that member once therefore switches this value and all its neighbours together; no
            // property can be given its own culture.
            get {
                return ResourceManager.GetString("ID_OutputPulseFrequency", resourceCulture);
            }
        }
        
        public static string ID_OutputSide {
            get {
                return ResourceManager.GetString("ID_OutputSide", resourceCulture);
            }
        }
        
        public static string ID_OutputTorque {
            get {
                return ResourceManager.GetString("ID_OutputTorque", resourceCulture);
            }
        }
        
        public static string ID_OutputTorqueEmergencyOff {
            // ID_OutputTorqueEmergencyOff and ID_OutputTorqueGearbox extend ID_OutputTorque only
            // in name. Three reads of these properties mean three separate lookups.
            get {
                return ResourceManager.GetString("ID_OutputTorqueEmergencyOff", resourceCulture);
            }
        }
        
        public static string ID_OutputTorqueGearbox {
            get {
                return ResourceManager.GetString("ID_OutputTorqueGearbox", resourceCulture);
            }
        }
        
        public static string ID_OverallConsumption {
            get {
                return ResourceManager.GetString("ID_OverallConsumption", resourceCulture);
            }
        }
        
        public static string ID_OverallState {
            get {
                return ResourceManager.GetString("ID_OverallState", resourceCulture);
            }
        }
        
        public static string ID_OverloadForceFactor {
            // The overload factors come in label and tooltip pairs: Force, Speed, Torque and
            // Velocity each have a plain key and a key ending in Tooltip. Both halves of a pair
            // are fetched independently, so a culture can supply one and lack the other.
            get {
                return ResourceManager.GetString("ID_OverloadForceFactor", resourceCulture);
            }
        }
        
        public static string ID_OverloadForceFactorTooltip {
            // A tooltip and its label are usually read at about the same time. Because each read
            // consults resourceCulture afresh, a culture switch between the two reads could leave
            // them in different languages until both are read again.
            get {
                return ResourceManager.GetString("ID_OverloadForceFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_OverloadSpeedFactor {
            get {
                return ResourceManager.GetString("ID_OverloadSpeedFactor", resourceCulture);
            }
        }
        
        public static string ID_OverloadSpeedFactorTooltip {
            get {
                return ResourceManager.GetString("ID_OverloadSpeedFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_OverloadTorqueFactor {
            get {
                return ResourceManager.GetString("ID_OverloadTorqueFactor", resourceCulture);
            }
        }
        
        public static string ID_OverloadTorqueFactorTooltip {
            get {
                return ResourceManager.GetString("ID_OverloadTorqueFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_OverloadVelocityFactor {
            // ID_OverloadVelocityFactor is a key of its own, distinct from ID_OverloadSpeedFactor
            // above. Translating one entry does not fill in the other.
            get {
                return ResourceManager.GetString("ID_OverloadVelocityFactor", resourceCulture);
            }
        }
        
        public static string ID_OverloadVelocityFactorTooltip {
            get {
                return ResourceManager.GetString("ID_OverloadVelocityFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_Override {
            get {
                return ResourceManager.GetString("ID_Override", resourceCulture);
            }
        }
        
        public static string ID_P_S1Curve {
            // ID_P_S1Curve and ID_P_S9Curve differ only in the digit inside the key. The code
            // treats them as two unrelated lookups and derives neither name from a number.
            get {
                return ResourceManager.GetString("ID_P_S1Curve", resourceCulture);
            }
        }
        
        public static string ID_P_S9Curve {
            get {
                return ResourceManager.GetString("ID_P_S9Curve", resourceCulture);
            }
        }
        
        public static string ID_Parallel {
            get {
                return ResourceManager.GetString("ID_Parallel", resourceCulture);
            }
        }
        
        public static string ID_ParallelShaftGearbox {
            get {
                return ResourceManager.GetString("ID_ParallelShaftGearbox", resourceCulture);
            }
        }
        
        public static string ID_ParallelShaftGearbox_Short {
            // ID_ParallelShaftGearbox_Short and ID_ParallelShaftGearbox_shortcut are different
            // keys that differ only in their suffix. Choosing the wrong property compiles fine but
            // shows whichever entry that key holds.
            get {
                return ResourceManager.GetString("ID_ParallelShaftGearbox_Short", resourceCulture);
            }
        }
        
        public static string ID_ParallelShaftGearbox_shortcut {
            get {
                return ResourceManager.GetString("ID_ParallelShaftGearbox_shortcut", resourceCulture);
            }
        }
        
        public static string ID_Parameter {
            get {
                return ResourceManager.GetString("ID_Parameter", resourceCulture);
            }
        }
        
        public static string ID_PasteColumn {
            // ID_PasteColumn returns only display text. Nothing in this class performs or triggers
            // an action; it only reads strings.
            get {
                return ResourceManager.GetString("ID_PasteColumn", resourceCulture);
            }
        }
        
        public static string ID_PauseType_TooltipText {
            // This tooltip key ends in _TooltipText, while others use _Tooltip or a bare Tooltip
            // suffix. Searches or tooling that find tooltips by suffix must allow for every form
            // used in this file.
            get {
                return ResourceManager.GetString("ID_PauseType_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_PeakCurrent {
            get {
                return ResourceManager.GetString("ID_PeakCurrent", resourceCulture);
            }
        }
        
        public static string ID_PeakElectricalBrakingPoint {
            get {
                return ResourceManager.GetString("ID_PeakElectricalBrakingPoint", resourceCulture);
            }
        }
        
        public static string ID_PeakLoadPoint {
            get {
                return ResourceManager.GetString("ID_PeakLoadPoint", resourceCulture);
            }
        }
        
        public static string ID_PeakPower_Symbol {
            // ID_PeakPower_Symbol is returned as the stored string with no unit or number
            // attached. A display that needs a value next to the symbol builds that combination
            // outside this class.
            get {
                return ResourceManager.GetString("ID_PeakPower_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Percentage_Percent {
            // The percentage keys supply labels only. No value is scaled here: turning 0.5 into a
            // percent or per-thousand display is left to the caller, which then picks
            // ID_Percentage_Percent or ID_Percentage_Thousandth for the label.
            get {
                return ResourceManager.GetString("ID_Percentage_Percent", resourceCulture);
            }
        }
        
        public static string ID_Percentage_Thousandth {
            get {
                return ResourceManager.GetString("ID_Percentage_Thousandth", resourceCulture);
            }
        }
        
        public static string ID_Performance {
            get {
                return ResourceManager.GetString("ID_Performance", resourceCulture);
            }
        }
        
        public static string ID_Period_d {
            // Six time-unit keys follow: ID_Period_d, _h, _MicroSecond, _min, _ms and _s. Their
            // suffixes are not spelled in one style, so the property name has to be copied exactly
            // rather than inferred from a pattern.
            get {
                return ResourceManager.GetString("ID_Period_d", resourceCulture);
            }
        }
        
        public static string ID_Period_h {
            get {
                return ResourceManager.GetString("ID_Period_h", resourceCulture);
            }
        }
        
        public static string ID_Period_MicroSecond {
            // ID_Period_MicroSecond and ID_Period_ms are separate keys. Mixing them up would show
            // a different unit label without any compile-time warning.
            get {
                return ResourceManager.GetString("ID_Period_MicroSecond", resourceCulture);
            }
        }
        
        public static string ID_Period_min {
            get {
                return ResourceManager.GetString("ID_Period_min", resourceCulture);
            }
        }
        
        public static string ID_Period_ms {
            get {
                return ResourceManager.GetString("ID_Period_ms", resourceCulture);
            }
        }
        
        public static string ID_Period_s {
            get {
                return ResourceManager.GetString("ID_Period_s", resourceCulture);
            }
        }
        
        public static string ID_PermanentlyDivergentSupplyVoltage {
            // Long descriptive keys such as this one are looked up the same way as short ones. The
            // key length has no effect on the call, which only needs the exact string.
            get {
                return ResourceManager.GetString("ID_PermanentlyDivergentSupplyVoltage", resourceCulture);
            }
        }
        
        public static string ID_PermissibleCableLength {
            get {
                return ResourceManager.GetString("ID_PermissibleCableLength", resourceCulture);
            }
        }
        
        public static string ID_PermissiblePulseFrequencyFromMotorSide {
            // The lookup does not check what the returned text says. Whether
            // ID_PermissiblePulseFrequencyFromMotorSide holds a short caption or a full sentence
            // depends only on the resource entry.
            get {
                return ResourceManager.GetString("ID_PermissiblePulseFrequencyFromMotorSide", resourceCulture);
            }
        }
        
        public static string ID_Phases {
            get {
                return ResourceManager.GetString("ID_Phases", resourceCulture);
            }
        }
        
        public static string ID_PhysicalCableLength {
            get {
                return ResourceManager.GetString("ID_PhysicalCableLength", resourceCulture);
            }
        }
        
        public static string ID_PinionDensity {
            get {
                return ResourceManager.GetString("ID_PinionDensity", resourceCulture);
            }
        }
        
        public static string ID_PlaneAngle_AngularMinute {
            // Five plane-angle unit keys follow: AngularMinute, AngularSecond, Degrees, Radiant
            // and Revolution. Each is an independent label, and nothing here converts between
            // these units.
            get {
                return ResourceManager.GetString("ID_PlaneAngle_AngularMinute", resourceCulture);
            }
        }
        
        public static string ID_PlaneAngle_AngularSecond {
            get {
                return ResourceManager.GetString("ID_PlaneAngle_AngularSecond", resourceCulture);
            }
        }
        
        public static string ID_PlaneAngle_Degrees {
            get {
                return ResourceManager.GetString("ID_PlaneAngle_Degrees", resourceCulture);
            }
        }
        
        public static string ID_PlaneAngle_Radiant {
            get {
                return ResourceManager.GetString("ID_PlaneAngle_Radiant", resourceCulture);
            }
        }
        
        public static string ID_PlaneAngle_Revolution {
            get {
                return ResourceManager.GetString("ID_PlaneAngle_Revolution", resourceCulture);
            }
        }
        
        public static string ID_PlasticOnConcrete {
            // ID_PlasticOnConcrete and ID_PlasticOnSteel are separate entries for two material
            // pairings. Any numeric data tied to a pairing lives outside this class, which holds
            // only the text.
            get {
                return ResourceManager.GetString("ID_PlasticOnConcrete", resourceCulture);
            }
        }
        
        public static string ID_PlasticOnSteel {
            get {
                return ResourceManager.GetString("ID_PlasticOnSteel", resourceCulture);
            }
        }
        
        public static string ID_PmaxCurve {
            get {
                return ResourceManager.GetString("ID_PmaxCurve", resourceCulture);
            }
        }
        
        public static string ID_PolarDistance {
            get {
                return ResourceManager.GetString("ID_PolarDistance", resourceCulture);
            }
        }
        
        public static string ID_Poles {
            get {
                return ResourceManager.GetString("ID_Poles", resourceCulture);
            }
        }
        
        public static string ID_Poles_ReferenceSpeed {
            // ID_Poles_ReferenceSpeed stands apart from the ID_PolesRefSpeed_ keys that follow. It
            // uses a different prefix, so it does not belong to that series by name.
            get {
                return ResourceManager.GetString("ID_Poles_ReferenceSpeed", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_2_50 {
            // In the ID_PolesRefSpeed_ series, keys whose first number segment is 2 have four
            // members, while 4, 6 and 8 each have six, adding _104 and _104P87. Looking for a
            // 2-pole _104 property finds none.
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_2_50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_2_60 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_2_60", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_2_60P50 {
            // Keys ending in a P segment, such as _60P50, are distinct from the same key without
            // it (_60). Each holds its own entry, and this code builds no key from parts; every
            // name is a fixed literal.
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_2_60P50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_2_87 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_2_87", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_4_104 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_4_104", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_4_104P87 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_4_104P87", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_4_50 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_4_50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_4_60 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_4_60", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_4_60P50 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_4_60P50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_4_87 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_4_87", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_6_104 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_6_104", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_6_104P87 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_6_104P87", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_6_50 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_6_50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_6_60 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_6_60", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_6_60P50 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_6_60P50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_6_87 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_6_87", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_8_104 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_8_104", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_8_104P87 {
            // A caller choosing among these pole and speed labels at run time has to map its own
            // values to one of the fixed properties, or call the lookup with a key it builds
            // itself. This class offers no parameterized accessor.
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_8_104P87", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_8_50 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_8_50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_8_60 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_8_60", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_8_60P50 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_8_60P50", resourceCulture);
            }
        }
        
        public static string ID_PolesRefSpeed_8_87 {
            get {
                return ResourceManager.GetString("ID_PolesRefSpeed_8_87", resourceCulture);
            }
        }
        
        public static string ID_Polyethylene {
            get {
                return ResourceManager.GetString("ID_Polyethylene", resourceCulture);
            }
        }
        
        public static string ID_PolyurethaneOnSteel_100 {
            // The four ID_PolyurethaneOnSteel_ keys differ only in their trailing number. The code
            // attaches no meaning to that number and simply passes the whole literal to the
            // lookup.
            get {
                return ResourceManager.GetString("ID_PolyurethaneOnSteel_100", resourceCulture);
            }
        }
        
        public static string ID_PolyurethaneOnSteel_125 {
            get {
                return ResourceManager.GetString("ID_PolyurethaneOnSteel_125", resourceCulture);
            }
        }
        
        public static string ID_PolyurethaneOnSteel_200 {
            get {
                return ResourceManager.GetString("ID_PolyurethaneOnSteel_200", resourceCulture);
            }
        }
        
        public static string ID_PolyurethaneOnSteel_415 {
            get {
                return ResourceManager.GetString("ID_PolyurethaneOnSteel_415", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_error_mechanics_motor {
            // Several portfolio messages come with a separate _title key. A dialog showing both
            // reads two properties, and so performs two independent lookups that can succeed or
            // come back empty separately.
            get {
                return ResourceManager.GetString("ID_Portfolio_error_mechanics_motor", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_error_mechanics_motor_title {
            get {
                return ResourceManager.GetString("ID_Portfolio_error_mechanics_motor_title", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_against_numberofmotors {
            // ID_Portfolio_group_drive_validation_against_numberofmotors and its _title partner
            // are looked up by full name. Shortening either literal would point the property at a
            // different or absent entry.
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_against_numberofmotors", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_against_numberofmotors_title {
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_against_numberofmotors_title", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_against_portfolio {
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_against_portfolio", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_against_portfolio_title {
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_against_portfolio_title", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_numberofmotors_equals_servo {
            // The numberofmotors messages split into equals_servo and higher_servo, higher_uf and
            // higher_vector variants, each a separate key. The text does not change based on any
            // count passed in; whoever reports the validation result picks the matching property.
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_numberofmotors_equals_servo", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_numberofmotors_higher_servo {
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_numberofmotors_higher_servo", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_numberofmotors_higher_uf {
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_numberofmotors_higher_uf", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_group_drive_validation_numberofmotors_higher_vector {
            get {
                return ResourceManager.GetString("ID_Portfolio_group_drive_validation_numberofmotors_higher_vector", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_NoCertForSeries {
            // ID_Portfolio_NoCertForSeries and ID_Portfolio_NoSuppSysForSeries are plain lookups
            // with no arguments. Any series name shown with them must be inserted by the caller if
            // the entry contains a placeholder for it.
            get {
                return ResourceManager.GetString("ID_Portfolio_NoCertForSeries", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_NoSuppSysForSeries {
            get {
                return ResourceManager.GetString("ID_Portfolio_NoSuppSysForSeries", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_coupled_single_axis {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_coupled_single_axis", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_gearbox_planetary {
            // The ID_Portfolio_tile_ keys name the captions of the selectable options. Adding a
            // new option needs both a resource entry and a property like this one if callers are
            // to reach it through this class.
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_gearbox_planetary", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_gearbox_standard {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_gearbox_standard", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_gearbox_without {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_gearbox_without", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_ip2x_ip4x {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_ip2x_ip4x", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_ip5x {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_ip5x", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_linear {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_linear", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_servo {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_servo", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_spindle {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_spindle", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_spindle_builtin {
            // ID_Portfolio_tile_motor_spindle_builtin and _compact extend
            // ID_Portfolio_tile_motor_spindle only in name. The three reads are unrelated lookups
            // that can hold entirely different text.
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_spindle_builtin", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_spindle_compact {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_spindle_compact", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_three_phase {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_three_phase", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_three_phase_converter_duty {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_three_phase_converter_duty", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_three_phase_mains_at_converter {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_three_phase_mains_at_converter", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_torque {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_torque", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_torque_builtin {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_torque_builtin", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_motor_torque_complete {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_motor_torque_complete", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_multi_alm {
            // The multi-axis tile keys ending in _alm, _axis, _blm and _slm are passed verbatim.
            // The code gives the short suffixes no meaning beyond distinguishing the keys.
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_multi_alm", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_multi_axis {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_multi_axis", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_multi_blm {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_multi_blm", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_multi_slm {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_multi_slm", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_single_axis {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_single_axis", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_single_central {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_single_central", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_single_distributed_motor {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_single_distributed_motor", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_single_distributed_wall {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_single_distributed_wall", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_single_distributed_wall_modular {
            // ID_Portfolio_tile_single_distributed_wall and its _modular and _system variants are
            // three independent entries. Editing the base caption leaves the variants untouched.
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_single_distributed_wall_modular", resourceCulture);
            }
        }
        
        public static string ID_Portfolio_tile_single_distributed_wall_system {
            get {
                return ResourceManager.GetString("ID_Portfolio_tile_single_distributed_wall_system", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_AxisDriveType_Label {
            // The ID_PortfolioSelection_ group uses several suffix styles: _Label, _LabelText,
            // _RadioButtonText, _TooltipText and a bare Tooltip. The suffix is only part of the
            // key, and the lookup treats none of them specially.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_AxisDriveType_Label", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Certificates {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Certificates", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_ControllerSeries {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_ControllerSeries", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_CoolantTemperature_LabelText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_CoolantTemperature_LabelText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_CoolantTemperature_TooltipText {
            // This tooltip pairs with ID_PortfolioSelection_CoolantTemperature_LabelText above.
            // The two are separate entries, and a culture can translate one without the other.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_CoolantTemperature_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Country_Certificates_Standards {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Country_Certificates_Standards", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Country_Preselection {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Country_Preselection", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_DCLinkVoltage {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_DCLinkVoltage", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_DCLinkVoltageTooltip {
            // ID_PortfolioSelection_DCLinkVoltageTooltip attaches Tooltip with no underscore,
            // unlike the CoolantTemperature pair. The property must keep this exact literal for
            // the lookup to find the entry.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_DCLinkVoltageTooltip", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_FC_Installation_Central {
            // ID_PortfolioSelection_FC_Installation_Central and _Decentral are two labels read
            // separately. The code does not tie them together as a choice or make them exclusive.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_FC_Installation_Central", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_FC_Installation_Decentral {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_FC_Installation_Decentral", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_FrequencyConverterSeries {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_FrequencyConverterSeries", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearbox {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearbox", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Aligment {
            // The Gearboxcompare keys hold the captions for a comparison view, such as alignment,
            // backlash, bearing, installation, torque, price, series, title, torsional and type.
            // The key literal is what the lookup matches, so its spelling must stay as written.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Aligment", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Backlash {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Backlash", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Bearing {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Bearing", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Hint {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Hint", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Installation {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Installation", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_OutputTorque {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_OutputTorque", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Price {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Price", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Series {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Series", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Title {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Title", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Torsional {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Torsional", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_Type {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_Type", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Gearboxcompare_TypeNote {
            // ID_PortfolioSelection_Gearboxcompare_TypeNote is separate from
            // ID_PortfolioSelection_Gearboxcompare_Type. A caller that shows a caption and its
            // note performs two lookups.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Gearboxcompare_TypeNote", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_GearboxCoupling_LabelText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_GearboxCoupling_LabelText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_GearboxDirect_RadioButtonText {
            // The gearbox radio-button captions (Direct, Planetary, Standard and ViaFlange) are
            // independent keys. Which button is selected is handled elsewhere; this getter only
            // returns the caption text.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_GearboxDirect_RadioButtonText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_GearboxPlanetary_RadioButtonText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_GearboxPlanetary_RadioButtonText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_GearboxSeries {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_GearboxSeries", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_GearboxStandard_RadioButtonText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_GearboxStandard_RadioButtonText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_GearboxType_LabelText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_GearboxType_LabelText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_GearboxViaFlange_RadioButtonText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_GearboxViaFlange_RadioButtonText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Installation {
            // ID_PortfolioSelection_Installation and its _Axistype, _Multiaxis and _Singleaxis
            // variants share a prefix but not a lookup. Each reads its own entry under the current
            // resourceCulture.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Installation", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Installation_Axistype {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Installation_Axistype", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Installation_Multiaxis {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Installation_Multiaxis", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Installation_Singleaxis {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Installation_Singleaxis", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_LineModule {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_LineModule", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_LoadRequirements {
            // The last accessor follows the same single-call pattern as the rest. It returns the
            // entry for ID_PortfolioSelection_LoadRequirements in the current culture and keeps no
            // state between reads.
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_LoadRequirements", resourceCulture);
            }
        }
    }
}
