namespace Shared.Common.UI.Resources {
    public partial class UITexts {

        public static string ID_ElectricalBrake_Description_AdditionalForce {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_AdditionalForce", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_AdditionalMass {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_AdditionalMass", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_AdditionalMomentOfInertia {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_AdditionalMomentOfInertia", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_AdditionalTorque {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_AdditionalTorque", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_Direction {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_Direction", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_DistanceOfDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_DistanceOfDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_DurationOfDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_DurationOfDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_ForceRequiredForBraking {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_ForceRequiredForBraking", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_KineticAndPotentialEnergyDissipated {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_KineticAndPotentialEnergyDissipated", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_MaximumDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_MaximumDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_MaximumVelocity {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_MaximumVelocity", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_MovementSelection {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_MovementSelection", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_PeakPowerDissipated {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_PeakPowerDissipated", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Description_TorqueRequiredForBraking {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_TorqueRequiredForBraking", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_EmergencyStop {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_EmergencyStop", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_FieldLimitsTemplate {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_FieldLimitsTemplate", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Header_Description {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Header_Description", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Header_EmergencyStop {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Header_EmergencyStop", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Header_Symbol {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Header_Symbol", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Header_Unit {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Header_Unit", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Menu_CriticalMovement {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Menu_CriticalMovement", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Menu_Other {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Menu_Other", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Menu_With_Move_Prefix {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Menu_With_Move_Prefix", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_AdditionalAngleOfInclination {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_AdditionalAngleOfInclination", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_AdditionalForce {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_AdditionalForce", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_AdditionalMass {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_AdditionalMass", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_AdditionalMomentOfInertia {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_AdditionalMomentOfInertia", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_AdditionalTorque {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_AdditionalTorque", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_AngularDistanceOfDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_AngularDistanceOfDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_DistanceOfDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_DistanceOfDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_DurationOfDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_DurationOfDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_ForceRequiredForBraking {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_ForceRequiredForBraking", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_KineticAndPotentialEnergyDissipated {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_KineticAndPotentialEnergyDissipated", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_MaximumAngularDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_MaximumAngularDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_MaximumDeceleration {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_MaximumDeceleration", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Symbol_TorqueRequiredForBraking {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Symbol_TorqueRequiredForBraking", resourceCulture);
            }
        }

        public static string ID_ElectricalBrake_Tooltip_MovementSelection {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Tooltip_MovementSelection", resourceCulture);
            }
        }

        public static string ID_ElectricalData {
            get {
                return ResourceManager.GetString("ID_ElectricalData", resourceCulture);
            }
        }

        public static string ID_ElectrifiedMonorailSystem {
            get {
                return ResourceManager.GetString("ID_ElectrifiedMonorailSystem", resourceCulture);
            }
        }

        public static string ID_ElectrifiedMonorailSystem_Short {
            get {
                return ResourceManager.GetString("ID_ElectrifiedMonorailSystem_Short", resourceCulture);
            }
        }

        public static string ID_ElectrifiedMonorailSystem_shortcut {
            get {
                return ResourceManager.GetString("ID_ElectrifiedMonorailSystem_shortcut", resourceCulture);
            }
        }

        public static string ID_EmergencyStopByFreqConvText {
            get {
                return ResourceManager.GetString("ID_EmergencyStopByFreqConvText", resourceCulture);
            }
        }

        public static string ID_EmptySelection {
            get {
                return ResourceManager.GetString("ID_EmptySelection", resourceCulture);
            }
        }

        public static string ID_Enable_Break {
            get {
                return ResourceManager.GetString("ID_Enable_Break", resourceCulture);
            }
        }

        public static string ID_EnableObjectsEditor {
            get {
                return ResourceManager.GetString("ID_EnableObjectsEditor", resourceCulture);
            }
        }

        public static string ID_Encoder {
            get {
                return ResourceManager.GetString("ID_Encoder", resourceCulture);
            }
        }

        public static string ID_EncoderEnDat21 {
            get {
                return ResourceManager.GetString("ID_EncoderEnDat21", resourceCulture);
            }
        }

        public static string ID_EncoderEnDat22_01 {
            get {
                return ResourceManager.GetString("ID_EncoderEnDat22_01", resourceCulture);
            }
        }

        public static string ID_EncoderEnDat22_02 {
            get {
                return ResourceManager.GetString("ID_EncoderEnDat22_02", resourceCulture);
            }
        }

        public static string ID_EncoderEnDat22_21 {
            get {
                return ResourceManager.GetString("ID_EncoderEnDat22_21", resourceCulture);
            }
        }

        public static string ID_EncoderEnDat22_22 {
            get {
                return ResourceManager.GetString("ID_EncoderEnDat22_22", resourceCulture);
            }
        }

        public static string ID_EncoderEvaluation {
            get {
                return ResourceManager.GetString("ID_EncoderEvaluation", resourceCulture);
            }
        }

        public static string ID_EncoderType {
            get {
                return ResourceManager.GetString("ID_EncoderType", resourceCulture);
            }
        }

        public static string ID_EncoderTypeUndefined {
            get {
                return ResourceManager.GetString("ID_EncoderTypeUndefined", resourceCulture);
            }
        }

        public static string ID_End_index {
            get {
                return ResourceManager.GetString("ID_End_index", resourceCulture);
            }
        }

        public static string ID_Energy {
            get {
                return ResourceManager.GetString("ID_Energy", resourceCulture);
            }
        }

        public static string ID_Energy_Dissipation_On_Braking_Resistor {
            get {
                return ResourceManager.GetString("ID_Energy_Dissipation_On_Braking_Resistor", resourceCulture);
            }
        }

        public static string ID_Energy_Feedback_Into_Main_Supply {
            get {
                return ResourceManager.GetString("ID_Energy_Feedback_Into_Main_Supply", resourceCulture);
            }
        }

        public static string ID_Energy_J {
            get {
                return ResourceManager.GetString("ID_Energy_J", resourceCulture);
            }
        }

        public static string ID_Energy_kJ {
            get {
                return ResourceManager.GetString("ID_Energy_kJ", resourceCulture);
            }
        }

        public static string ID_Energy_miliJ {
            get {
                return ResourceManager.GetString("ID_Energy_miliJ", resourceCulture);
            }
        }

        public static string ID_Energy_MJ {
            get {
                return ResourceManager.GetString("ID_Energy_MJ", resourceCulture);
            }
        }

        public static string ID_EnergyDissipation {
            get {
                return ResourceManager.GetString("ID_EnergyDissipation", resourceCulture);
            }
        }

        public static string ID_EnergyEfficiency {
            get {
                return ResourceManager.GetString("ID_EnergyEfficiency", resourceCulture);
            }
        }

        public static string ID_EnergyEfficiencyClass {
            get {
                return ResourceManager.GetString("ID_EnergyEfficiencyClass", resourceCulture);
            }
        }

        public static string ID_EnergyFeedbackPossibleToMainsSupply {
            get {
                return ResourceManager.GetString("ID_EnergyFeedbackPossibleToMainsSupply", resourceCulture);
            }
        }

        public static string ID_EnterDescription {
            get {
                return ResourceManager.GetString("ID_EnterDescription", resourceCulture);
            }
        }

        public static string ID_EnterOrderNumber {
            get {
                return ResourceManager.GetString("ID_EnterOrderNumber", resourceCulture);
            }
        }

        public static string ID_EnvironmentTemperatureForCable {
            get {
                return ResourceManager.GetString("ID_EnvironmentTemperatureForCable", resourceCulture);
            }
        }

        public static string ID_ErrorOccurred {
            get {
                return ResourceManager.GetString("ID_ErrorOccurred", resourceCulture);
            }
        }

        public static string ID_ErrorValidationMotorFreqConvCombination {
            get {
                return ResourceManager.GetString("ID_ErrorValidationMotorFreqConvCombination", resourceCulture);
            }
        }

        public static string ID_Europe {
            get {
                return ResourceManager.GetString("ID_Europe", resourceCulture);
            }
        }

        public static string ID_Evaluation {
            get {
                return ResourceManager.GetString("ID_Evaluation", resourceCulture);
            }
        }

        public static string ID_Exposed {
            get {
                return ResourceManager.GetString("ID_Exposed", resourceCulture);
            }
        }

        public static string ID_ExtendedChecksView_Header {
            get {
                return ResourceManager.GetString("ID_ExtendedChecksView_Header", resourceCulture);
            }
        }

        public static string ID_ExtensionCableFour {
            get {
                return ResourceManager.GetString("ID_ExtensionCableFour", resourceCulture);
            }
        }

        public static string ID_ExtensionCableOne {
            get {
                return ResourceManager.GetString("ID_ExtensionCableOne", resourceCulture);
            }
        }

        public static string ID_ExtensionCables {
            get {
                return ResourceManager.GetString("ID_ExtensionCables", resourceCulture);
            }
        }

        public static string ID_ExtensionCableThree {
            get {
                return ResourceManager.GetString("ID_ExtensionCableThree", resourceCulture);
            }
        }

        public static string ID_ExtensionCableTwo {
            get {
                return ResourceManager.GetString("ID_ExtensionCableTwo", resourceCulture);
            }
        }

        public static string ID_ExternalPlcAuxiliary_Axis {
            get {
                return ResourceManager.GetString("ID_ExternalPlcAuxiliary_Axis", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_AdditionalFactor {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_AdditionalFactor", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Description {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Description", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Factor_Flatbelt {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Factor_Flatbelt", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Factor_GearWheel {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Factor_GearWheel", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Factor_Sprocket13 {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Factor_Sprocket13", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Factor_Sprocket14 {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Factor_Sprocket14", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Factor_Sprocket20 {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Factor_Sprocket20", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Factor_Toothed {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Factor_Toothed", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Factor_Vbelt {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Factor_Vbelt", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Header {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Header", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_InfoTooltip {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_InfoTooltip", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_LeverArm {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_LeverArm", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_MaxTorque {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_MaxTorque", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_PitchDiameter {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_PitchDiameter", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_ResultingRadialForce {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_ResultingRadialForce", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Symbol {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Symbol", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_TransmissionAngle {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_TransmissionAngle", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Unit {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Unit", resourceCulture);
            }
        }

        public static string ID_ExternalRadialForceView_Value {
            get {
                return ResourceManager.GetString("ID_ExternalRadialForceView_Value", resourceCulture);
            }
        }

        public static string ID_ExternalTransmissonsOutput {
            get {
                return ResourceManager.GetString("ID_ExternalTransmissonsOutput", resourceCulture);
            }
        }

        public static string ID_ExtraConsumption {
            get {
                return ResourceManager.GetString("ID_ExtraConsumption", resourceCulture);
            }
        }

        public static string ID_FactorySetting {
            get {
                return ResourceManager.GetString("ID_FactorySetting", resourceCulture);
            }
        }

        public static string ID_Feed_Axis {
            get {
                return ResourceManager.GetString("ID_Feed_Axis", resourceCulture);
            }
        }

        public static string ID_FieldSide {
            get {
                return ResourceManager.GetString("ID_FieldSide", resourceCulture);
            }
        }

        public static string ID_FieldWeakeningFactor {
            get {
                return ResourceManager.GetString("ID_FieldWeakeningFactor", resourceCulture);
            }
        }

        public static string ID_Filter {
            get {
                return ResourceManager.GetString("ID_Filter", resourceCulture);
            }
        }

        public static string ID_FilterArticleNumber {
            get {
                return ResourceManager.GetString("ID_FilterArticleNumber", resourceCulture);
            }
        }

        public static string ID_FilterInfoThermalUtilization {
            get {
                return ResourceManager.GetString("ID_FilterInfoThermalUtilization", resourceCulture);
            }
        }

        public static string ID_FilterSelection {
            get {
                return ResourceManager.GetString("ID_FilterSelection", resourceCulture);
            }
        }

        public static string ID_FilterWithCount {
            get {
                return ResourceManager.GetString("ID_FilterWithCount", resourceCulture);
            }
        }

        public static string ID_FirstExtensionCable {
            get {
                return ResourceManager.GetString("ID_FirstExtensionCable", resourceCulture);
            }
        }

        public static string ID_FirstExtensionCable_Abbr {
            get {
                return ResourceManager.GetString("ID_FirstExtensionCable_Abbr", resourceCulture);
            }
        }

        public static string ID_Fix {
            get {
                return ResourceManager.GetString("ID_Fix", resourceCulture);
            }
        }

        public static string ID_FlowRate_CubMeter_per_h {
            get {
                return ResourceManager.GetString("ID_FlowRate_CubMeter_per_h", resourceCulture);
            }
        }

        public static string ID_FlowRate_CubMeter_per_min {
            get {
                return ResourceManager.GetString("ID_FlowRate_CubMeter_per_min", resourceCulture);
            }
        }

        public static string ID_FlowRate_CubMeter_per_s {
            get {
                return ResourceManager.GetString("ID_FlowRate_CubMeter_per_s", resourceCulture);
            }
        }

        public static string ID_FlowRate_Liter_per_h {
            get {
                return ResourceManager.GetString("ID_FlowRate_Liter_per_h", resourceCulture);
            }
        }

        public static string ID_FlowRate_Liter_per_min {
            get {
                return ResourceManager.GetString("ID_FlowRate_Liter_per_min", resourceCulture);
            }
        }

        public static string ID_FlowRate_Liter_per_s {
            get {
                return ResourceManager.GetString("ID_FlowRate_Liter_per_s", resourceCulture);
            }
        }

        public static string ID_FmaxCurve {
            get {
                return ResourceManager.GetString("ID_FmaxCurve", resourceCulture);
            }
        }

        public static string ID_FmaxCurveWithStf {
            get {
                return ResourceManager.GetString("ID_FmaxCurveWithStf", resourceCulture);
            }
        }

        public static string ID_Force {
            get {
                return ResourceManager.GetString("ID_Force", resourceCulture);
            }
        }

        public static string ID_Force_F {
            get {
                return ResourceManager.GetString("ID_Force_F", resourceCulture);
            }
        }

        public static string ID_Force_in_N {
            get {
                return ResourceManager.GetString("ID_Force_in_N", resourceCulture);
            }
        }

        public static string ID_Force_kN {
            get {
                return ResourceManager.GetString("ID_Force_kN", resourceCulture);
            }
        }

        public static string ID_Force_MN {
            get {
                return ResourceManager.GetString("ID_Force_MN", resourceCulture);
            }
        }

        public static string ID_Force_N {
            get {
                return ResourceManager.GetString("ID_Force_N", resourceCulture);
            }
        }

        public static string ID_ForcedVentilation {
            get {
                return ResourceManager.GetString("ID_ForcedVentilation", resourceCulture);
            }
        }

        public static string ID_ForcedVentilationConnectionHint {
            get {
                return ResourceManager.GetString("ID_ForcedVentilationConnectionHint", resourceCulture);
            }
        }

        public static string ID_ForcePerMass_N_per_kg {
            get {
                return ResourceManager.GetString("ID_ForcePerMass_N_per_kg", resourceCulture);
            }
        }

        public static string ID_ForcePerMass_N_per_t {
            get {
                return ResourceManager.GetString("ID_ForcePerMass_N_per_t", resourceCulture);
            }
        }

        public static string ID_ForfceOffInPause {
            get {
                return ResourceManager.GetString("ID_ForfceOffInPause", resourceCulture);
            }
        }

        public static string ID_FourExtensionCables {
            get {
                return ResourceManager.GetString("ID_FourExtensionCables", resourceCulture);
            }
        }

        public static string ID_FourthExtensionCable {
            get {
                return ResourceManager.GetString("ID_FourthExtensionCable", resourceCulture);
            }
        }

        public static string ID_FourthExtensionCable_Abbr {
            get {
                return ResourceManager.GetString("ID_FourthExtensionCable_Abbr", resourceCulture);
            }
        }

        public static string ID_Framesize {
            get {
                return ResourceManager.GetString("ID_Framesize", resourceCulture);
            }
        }

        public static string ID_FreqConv_NotAvailable {
            get {
                return ResourceManager.GetString("ID_FreqConv_NotAvailable", resourceCulture);
            }
        }

        public static string ID_Frequency_Hz {
            get {
                return ResourceManager.GetString("ID_Frequency_Hz", resourceCulture);
            }
        }

        public static string ID_Frequency_kHz {
            get {
                return ResourceManager.GetString("ID_Frequency_kHz", resourceCulture);
            }
        }

        public static string ID_Frequency_MHz {
            get {
                return ResourceManager.GetString("ID_Frequency_MHz", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_ConfigurationNotAvailable {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_ConfigurationNotAvailable", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_FeedbackCapability {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_FeedbackCapability", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_HighOverloadCurrent {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_HighOverloadCurrent", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_HighOverloadTooltip {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_HighOverloadTooltip", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_IsRegenerative {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_IsRegenerative", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_LowOverloadCurrent {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_LowOverloadCurrent", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_LowOverloadTooltip {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_LowOverloadTooltip", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_MainsFrequency {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_MainsFrequency", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_MinimumRequiredPulseFrequency {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_MinimumRequiredPulseFrequency", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_MotorRatedCurrentCheckTooltip {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_MotorRatedCurrentCheckTooltip", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_MotorStallCurrentCheckTooltip {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_MotorStallCurrentCheckTooltip", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_OutputFrequency_Suitability {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_OutputFrequency_Suitability", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_Overload {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_Overload", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_Suitability {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_Suitability", resourceCulture);
            }
        }

        public static string ID_FrequencyConverter_Utilization {
            get {
                return ResourceManager.GetString("ID_FrequencyConverter_Utilization", resourceCulture);
            }
        }

        public static string ID_Friction {
            get {
                return ResourceManager.GetString("ID_Friction", resourceCulture);
            }
        }

        public static string ID_Gear_Ratio {
            get {
                return ResourceManager.GetString("ID_Gear_Ratio", resourceCulture);
            }
        }

        public static string ID_Gear_Setting {
            get {
                return ResourceManager.GetString("ID_Gear_Setting", resourceCulture);
            }
        }

        public static string ID_Gearbox {
            get {
                return ResourceManager.GetString("ID_Gearbox", resourceCulture);
            }
        }

        public static string ID_GearBox_EmOff {
            get {
                return ResourceManager.GetString("ID_GearBox_EmOff", resourceCulture);
            }
        }

        public static string ID_Gearbox_GearboxWithCount {
            get {
                return ResourceManager.GetString("ID_Gearbox_GearboxWithCount", resourceCulture);
            }
        }

        public static string ID_Gearbox_Service_Factor {
            get {
                return ResourceManager.GetString("ID_Gearbox_Service_Factor", resourceCulture);
            }
        }

        public static string ID_Gearbox_service_factor_orderlist {
            get {
                return ResourceManager.GetString("ID_Gearbox_service_factor_orderlist", resourceCulture);
            }
        }

        public static string ID_GearBox_StaticTorque {
            get {
                return ResourceManager.GetString("ID_GearBox_StaticTorque", resourceCulture);
            }
        }

        public static string ID_Gearbox_Transmission {
            get {
                return ResourceManager.GetString("ID_Gearbox_Transmission", resourceCulture);
            }
        }

        public static string ID_Gearbox_Utilization {
            get {
                return ResourceManager.GetString("ID_Gearbox_Utilization", resourceCulture);
            }
        }

        public static string ID_GearboxMaxTorque {
            get {
                return ResourceManager.GetString("ID_GearboxMaxTorque", resourceCulture);
            }
        }

        public static string ID_GearboxOutput {
            get {
                return ResourceManager.GetString("ID_GearboxOutput", resourceCulture);
            }
        }

        public static string ID_GearboxPlanetary_Tooltip {
            get {
                return ResourceManager.GetString("ID_GearboxPlanetary_Tooltip", resourceCulture);
            }
        }

        public static string ID_GearboxProperties {
            get {
                return ResourceManager.GetString("ID_GearboxProperties", resourceCulture);
            }
        }

        public static string ID_GearboxRatio {
            get {
                return ResourceManager.GetString("ID_GearboxRatio", resourceCulture);
            }
        }

        public static string ID_GearboxSeries {
            get {
                return ResourceManager.GetString("ID_GearboxSeries", resourceCulture);
            }
        }

        public static string ID_GearboxSize {
            get {
                return ResourceManager.GetString("ID_GearboxSize", resourceCulture);
            }
        }

        public static string ID_GearboxStages {
            get {
                return ResourceManager.GetString("ID_GearboxStages", resourceCulture);
            }
        }

        public static string ID_GearboxStandard_Tooltip {
            get {
                return ResourceManager.GetString("ID_GearboxStandard_Tooltip", resourceCulture);
            }
        }

        public static string ID_GearBoxSuitability {
            get {
                return ResourceManager.GetString("ID_GearBoxSuitability", resourceCulture);
            }
        }

        public static string ID_GearboxTransmissionRatio {
            get {
                return ResourceManager.GetString("ID_GearboxTransmissionRatio", resourceCulture);
            }
        }

        public static string ID_GearboxWithAdapter {
            get {
                return ResourceManager.GetString("ID_GearboxWithAdapter", resourceCulture);
            }
        }

        public static string ID_Geared_synchronous_motor {
            get {
                return ResourceManager.GetString("ID_Geared_synchronous_motor", resourceCulture);
            }
        }

        public static string ID_GearedMotor {
            get {
                return ResourceManager.GetString("ID_GearedMotor", resourceCulture);
            }
        }

        public static string ID_GearedMotorOutput {
            get {
                return ResourceManager.GetString("ID_GearedMotorOutput", resourceCulture);
            }
        }

        public static string ID_GearedMotorTechnologyAsynchronous {
            get {
                return ResourceManager.GetString("ID_GearedMotorTechnologyAsynchronous", resourceCulture);
            }
        }
    }
}
