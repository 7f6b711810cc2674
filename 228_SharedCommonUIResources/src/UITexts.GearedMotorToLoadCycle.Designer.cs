#pragma warning disable 1591

namespace Shared.Common.UI.Resources {
    public partial class UITexts {

        public static string ID_GearedMotorTechnologyReluctance {
            get {
                return ResourceManager.GetString("ID_GearedMotorTechnologyReluctance", resourceCulture);
            }
        }
        
        public static string ID_GearedMotorTechnologySynchronous {
            get {
                return ResourceManager.GetString("ID_GearedMotorTechnologySynchronous", resourceCulture);
            }
        }
        
        public static string ID_GearLubricant_FoodQuality {
            get {
                return ResourceManager.GetString("ID_GearLubricant_FoodQuality", resourceCulture);
            }
        }
        
        public static string ID_GearLubricant_Standard {
            get {
                return ResourceManager.GetString("ID_GearLubricant_Standard", resourceCulture);
            }
        }
        
        public static string ID_GearLubrication {
            get {
                return ResourceManager.GetString("ID_GearLubrication", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_ColumnCount {
            get {
                return ResourceManager.GetString("ID_GearRatio_ColumnCount", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_Description {
            get {
                return ResourceManager.GetString("ID_GearRatio_Description", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_FrictionTorque {
            get {
                return ResourceManager.GetString("ID_GearRatio_FrictionTorque", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_GearboxEfficiency {
            get {
                return ResourceManager.GetString("ID_GearRatio_GearboxEfficiency", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_GearboxName {
            get {
                return ResourceManager.GetString("ID_GearRatio_GearboxName", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_GearboxType {
            get {
                return ResourceManager.GetString("ID_GearRatio_GearboxType", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_GearRatioInputOutput {
            get {
                return ResourceManager.GetString("ID_GearRatio_GearRatioInputOutput", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_MaxOutputSpeed {
            get {
                return ResourceManager.GetString("ID_GearRatio_MaxOutputSpeed", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_MaxOutputTorque {
            get {
                return ResourceManager.GetString("ID_GearRatio_MaxOutputTorque", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_MomentOfInertia {
            get {
                return ResourceManager.GetString("ID_GearRatio_MomentOfInertia", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_NearLoad {
            get {
                return ResourceManager.GetString("ID_GearRatio_NearLoad", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_NearMotor {
            get {
                return ResourceManager.GetString("ID_GearRatio_NearMotor", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_OptimalServiceFactor {
            get {
                return ResourceManager.GetString("ID_GearRatio_OptimalServiceFactor", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_OutputTorque {
            get {
                return ResourceManager.GetString("ID_GearRatio_OutputTorque", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_RatedOutputSpeed {
            get {
                return ResourceManager.GetString("ID_GearRatio_RatedOutputSpeed", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_RatedOutputTorque {
            get {
                return ResourceManager.GetString("ID_GearRatio_RatedOutputTorque", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_ServiceFactor {
            get {
                return ResourceManager.GetString("ID_GearRatio_ServiceFactor", resourceCulture);
            }
        }
        
        public static string ID_GearRatio_Symbol {
            get {
                return ResourceManager.GetString("ID_GearRatio_Symbol", resourceCulture);
            }
        }
        
        public static string ID_GeneralInertiaCalculator {
            get {
                return ResourceManager.GetString("ID_GeneralInertiaCalculator", resourceCulture);
            }
        }
        
        public static string ID_GeneratingPower {
            get {
                return ResourceManager.GetString("ID_GeneratingPower", resourceCulture);
            }
        }
        
        public static string ID_Geometry_Suitability {
            get {
                return ResourceManager.GetString("ID_Geometry_Suitability", resourceCulture);
            }
        }
        
        public static string ID_GGG_50 {
            get {
                return ResourceManager.GetString("ID_GGG_50", resourceCulture);
            }
        }
        
        public static string ID_GGL_25 {
            get {
                return ResourceManager.GetString("ID_GGL_25", resourceCulture);
            }
        }
        
        public static string ID_Goto_DcLink {
            get {
                return ResourceManager.GetString("ID_Goto_DcLink", resourceCulture);
            }
        }
        
        public static string ID_Goto_Filter {
            get {
                return ResourceManager.GetString("ID_Goto_Filter", resourceCulture);
            }
        }
        
        public static string ID_Goto_Load {
            get {
                return ResourceManager.GetString("ID_Goto_Load", resourceCulture);
            }
        }
        
        public static string ID_Goto_Mechanic {
            get {
                return ResourceManager.GetString("ID_Goto_Mechanic", resourceCulture);
            }
        }
        
        public static string ID_Goto_Motion_Profile {
            get {
                return ResourceManager.GetString("ID_Goto_Motion_Profile", resourceCulture);
            }
        }
        
        public static string ID_Goto_Motor {
            get {
                return ResourceManager.GetString("ID_Goto_Motor", resourceCulture);
            }
        }
        
        public static string ID_Goto_Portfolio_Selection {
            get {
                return ResourceManager.GetString("ID_Goto_Portfolio_Selection", resourceCulture);
            }
        }
        
        public static string ID_GoToMotorModulOfAxis {
            get {
                return ResourceManager.GetString("ID_GoToMotorModulOfAxis", resourceCulture);
            }
        }
        
        public static string ID_HardRubberOnConcrete {
            get {
                return ResourceManager.GetString("ID_HardRubberOnConcrete", resourceCulture);
            }
        }
        
        public static string ID_HardRubberOnSteel {
            get {
                return ResourceManager.GetString("ID_HardRubberOnSteel", resourceCulture);
            }
        }
        
        public static string ID_Heatsink_profiles {
            get {
                return ResourceManager.GetString("ID_Heatsink_profiles", resourceCulture);
            }
        }
        
        public static string ID_Height {
            get {
                return ResourceManager.GetString("ID_Height", resourceCulture);
            }
        }
        
        public static string ID_HelicalGearbox {
            get {
                return ResourceManager.GetString("ID_HelicalGearbox", resourceCulture);
            }
        }
        
        public static string ID_HelicalGearbox_Short {
            get {
                return ResourceManager.GetString("ID_HelicalGearbox_Short", resourceCulture);
            }
        }
        
        public static string ID_HelicalGearbox_shortcut {
            get {
                return ResourceManager.GetString("ID_HelicalGearbox_shortcut", resourceCulture);
            }
        }
        
        public static string ID_HelicalWormGearbox {
            get {
                return ResourceManager.GetString("ID_HelicalWormGearbox", resourceCulture);
            }
        }
        
        public static string ID_HelicalWormGearbox_Short {
            get {
                return ResourceManager.GetString("ID_HelicalWormGearbox_Short", resourceCulture);
            }
        }
        
        public static string ID_HelicalWormGearbox_shortcut {
            get {
                return ResourceManager.GetString("ID_HelicalWormGearbox_shortcut", resourceCulture);
            }
        }
        
        public static string ID_Hide_Details {
            get {
                return ResourceManager.GetString("ID_Hide_Details", resourceCulture);
            }
        }
        
        public static string ID_HideAlternatives {
            get {
                return ResourceManager.GetString("ID_HideAlternatives", resourceCulture);
            }
        }
        
        public static string ID_HighPerformanceTMSuitability {
            get {
                return ResourceManager.GetString("ID_HighPerformanceTMSuitability", resourceCulture);
            }
        }
        
        public static string ID_HintForMoreAvailableSolutions {
            get {
                return ResourceManager.GetString("ID_HintForMoreAvailableSolutions", resourceCulture);
            }
        }
        
        public static string ID_HintFreqConvRatedCurrent {
            get {
                return ResourceManager.GetString("ID_HintFreqConvRatedCurrent", resourceCulture);
            }
        }
        
        public static string ID_HintMotorEffectiveCurrent {
            get {
                return ResourceManager.GetString("ID_HintMotorEffectiveCurrent", resourceCulture);
            }
        }
        
        public static string ID_HintMotorRatedCurrent {
            get {
                return ResourceManager.GetString("ID_HintMotorRatedCurrent", resourceCulture);
            }
        }
        
        public static string ID_HintMotorStallCurrent {
            get {
                return ResourceManager.GetString("ID_HintMotorStallCurrent", resourceCulture);
            }
        }
        
        public static string ID_HoistDrive_BeltChain {
            get {
                return ResourceManager.GetString("ID_HoistDrive_BeltChain", resourceCulture);
            }
        }
        
        public static string ID_HydraHint {
            get {
                return ResourceManager.GetString("ID_HydraHint", resourceCulture);
            }
        }
        
        public static string ID_IE_Class {
            get {
                return ResourceManager.GetString("ID_IE_Class", resourceCulture);
            }
        }
        
        public static string ID_IE0 {
            get {
                return ResourceManager.GetString("ID_IE0", resourceCulture);
            }
        }
        
        public static string ID_IE1 {
            get {
                return ResourceManager.GetString("ID_IE1", resourceCulture);
            }
        }
        
        public static string ID_IE1_short {
            get {
                return ResourceManager.GetString("ID_IE1_short", resourceCulture);
            }
        }
        
        public static string ID_IE2 {
            get {
                return ResourceManager.GetString("ID_IE2", resourceCulture);
            }
        }
        
        public static string ID_IE2_short {
            get {
                return ResourceManager.GetString("ID_IE2_short", resourceCulture);
            }
        }
        
        public static string ID_IE3 {
            get {
                return ResourceManager.GetString("ID_IE3", resourceCulture);
            }
        }
        
        public static string ID_IE3_short {
            get {
                return ResourceManager.GetString("ID_IE3_short", resourceCulture);
            }
        }
        
        public static string ID_IE4 {
            get {
                return ResourceManager.GetString("ID_IE4", resourceCulture);
            }
        }
        
        public static string ID_IE4_short {
            get {
                return ResourceManager.GetString("ID_IE4_short", resourceCulture);
            }
        }
        
        public static string ID_IE5 {
            get {
                return ResourceManager.GetString("ID_IE5", resourceCulture);
            }
        }
        
        public static string ID_IE5_short {
            get {
                return ResourceManager.GetString("ID_IE5_short", resourceCulture);
            }
        }
        
        public static string ID_ImproveSpaceLess {
            get {
                return ResourceManager.GetString("ID_ImproveSpaceLess", resourceCulture);
            }
        }
        
        public static string ID_ImproveSpaceMore {
            get {
                return ResourceManager.GetString("ID_ImproveSpaceMore", resourceCulture);
            }
        }
        
        public static string ID_Inductance_H {
            get {
                return ResourceManager.GetString("ID_Inductance_H", resourceCulture);
            }
        }
        
        public static string ID_Inductance_kH {
            get {
                return ResourceManager.GetString("ID_Inductance_kH", resourceCulture);
            }
        }
        
        public static string ID_Inductance_mH {
            get {
                return ResourceManager.GetString("ID_Inductance_mH", resourceCulture);
            }
        }
        
        public static string ID_Inductance_MicroHenry {
            get {
                return ResourceManager.GetString("ID_Inductance_MicroHenry", resourceCulture);
            }
        }
        
        public static string ID_Inertia {
            get {
                return ResourceManager.GetString("ID_Inertia", resourceCulture);
            }
        }
        
        public static string ID_InertiaClass {
            get {
                return ResourceManager.GetString("ID_InertiaClass", resourceCulture);
            }
        }
        
        public static string ID_InertiaClass_Compact {
            get {
                return ResourceManager.GetString("ID_InertiaClass_Compact", resourceCulture);
            }
        }
        
        public static string ID_InertiaClass_HighDynamicLowInertia {
            get {
                return ResourceManager.GetString("ID_InertiaClass_HighDynamicLowInertia", resourceCulture);
            }
        }
        
        public static string ID_InertiaClass_HighInertia {
            get {
                return ResourceManager.GetString("ID_InertiaClass_HighInertia", resourceCulture);
            }
        }
        
        public static string ID_InertiaData {
            get {
                return ResourceManager.GetString("ID_InertiaData", resourceCulture);
            }
        }
        
        public static string ID_InertiaRatio {
            get {
                return ResourceManager.GetString("ID_InertiaRatio", resourceCulture);
            }
        }
        
        public static string ID_InputParameters {
            get {
                return ResourceManager.GetString("ID_InputParameters", resourceCulture);
            }
        }
        
        public static string ID_InputSpeed {
            get {
                return ResourceManager.GetString("ID_InputSpeed", resourceCulture);
            }
        }
        
        public static string ID_InputSpeedMaxThermal {
            get {
                return ResourceManager.GetString("ID_InputSpeedMaxThermal", resourceCulture);
            }
        }
        
        public static string ID_InputTorqueAdapter {
            get {
                return ResourceManager.GetString("ID_InputTorqueAdapter", resourceCulture);
            }
        }
        
        public static string ID_Installation {
            get {
                return ResourceManager.GetString("ID_Installation", resourceCulture);
            }
        }
        
        public static string ID_InstallationAltitude {
            get {
                return ResourceManager.GetString("ID_InstallationAltitude", resourceCulture);
            }
        }
        
        public static string ID_InstallationAltitudeFreqConv {
            get {
                return ResourceManager.GetString("ID_InstallationAltitudeFreqConv", resourceCulture);
            }
        }
        
        public static string ID_InstallationAltitudeMotor {
            get {
                return ResourceManager.GetString("ID_InstallationAltitudeMotor", resourceCulture);
            }
        }
        
        public static string ID_InstallationDevice {
            get {
                return ResourceManager.GetString("ID_InstallationDevice", resourceCulture);
            }
        }
        
        public static string ID_InstallationHeight {
            get {
                return ResourceManager.GetString("ID_InstallationHeight", resourceCulture);
            }
        }
        
        public static string ID_InstallationLength {
            get {
                return ResourceManager.GetString("ID_InstallationLength", resourceCulture);
            }
        }
        
        public static string ID_InstallationWidth {
            get {
                return ResourceManager.GetString("ID_InstallationWidth", resourceCulture);
            }
        }
        
        public static string ID_InsulationStrength {
            get {
                return ResourceManager.GetString("ID_InsulationStrength", resourceCulture);
            }
        }
        
        public static string ID_Interface {
            get {
                return ResourceManager.GetString("ID_Interface", resourceCulture);
            }
        }
        
        public static string ID_InternalMotorType {
            get {
                return ResourceManager.GetString("ID_InternalMotorType", resourceCulture);
            }
        }
        
        public static string ID_IntrinsicConsumption {
            get {
                return ResourceManager.GetString("ID_IntrinsicConsumption", resourceCulture);
            }
        }
        
        public static string ID_InverterMounting {
            get {
                return ResourceManager.GetString("ID_InverterMounting", resourceCulture);
            }
        }
        
        public static string ID_InverterMounting_Motor {
            get {
                return ResourceManager.GetString("ID_InverterMounting_Motor", resourceCulture);
            }
        }
        
        public static string ID_InverterMounting_Wall {
            get {
                return ResourceManager.GetString("ID_InverterMounting_Wall", resourceCulture);
            }
        }
        
        public static string ID_IP {
            get {
                return ResourceManager.GetString("ID_IP", resourceCulture);
            }
        }
        
        public static string ID_IPClass {
            get {
                return ResourceManager.GetString("ID_IPClass", resourceCulture);
            }
        }
        
        public static string ID_IX_IP20 {
            get {
                return ResourceManager.GetString("ID_IX_IP20", resourceCulture);
            }
        }
        
        public static string ID_Jerk {
            get {
                return ResourceManager.GetString("ID_Jerk", resourceCulture);
            }
        }
        
        public static string ID_Jerk_cm_per_CubSecond {
            get {
                return ResourceManager.GetString("ID_Jerk_cm_per_CubSecond", resourceCulture);
            }
        }
        
        public static string ID_Jerk_g_per_s {
            get {
                return ResourceManager.GetString("ID_Jerk_g_per_s", resourceCulture);
            }
        }
        
        public static string ID_Jerk_m_per_CubSecond {
            get {
                return ResourceManager.GetString("ID_Jerk_m_per_CubSecond", resourceCulture);
            }
        }
        
        public static string ID_Jerk_mm_per_CubSecond {
            get {
                return ResourceManager.GetString("ID_Jerk_mm_per_CubSecond", resourceCulture);
            }
        }
        
        public static string ID_KineticAndPotential_index {
            get {
                return ResourceManager.GetString("ID_KineticAndPotential_index", resourceCulture);
            }
        }
        
        public static string ID_kW {
            get {
                return ResourceManager.GetString("ID_kW", resourceCulture);
            }
        }
        
        public static string ID_LateralGuideRollers {
            get {
                return ResourceManager.GetString("ID_LateralGuideRollers", resourceCulture);
            }
        }
        
        public static string ID_Length {
            get {
                return ResourceManager.GetString("ID_Length", resourceCulture);
            }
        }
        
        public static string ID_Length_cm {
            get {
                return ResourceManager.GetString("ID_Length_cm", resourceCulture);
            }
        }
        
        public static string ID_Length_km {
            get {
                return ResourceManager.GetString("ID_Length_km", resourceCulture);
            }
        }
        
        public static string ID_Length_m {
            get {
                return ResourceManager.GetString("ID_Length_m", resourceCulture);
            }
        }
        
        public static string ID_Length_MicroMeter {
            get {
                return ResourceManager.GetString("ID_Length_MicroMeter", resourceCulture);
            }
        }
        
        public static string ID_Length_mm {
            get {
                return ResourceManager.GetString("ID_Length_mm", resourceCulture);
            }
        }
        
        public static string ID_LengthCheck {
            get {
                return ResourceManager.GetString("ID_LengthCheck", resourceCulture);
            }
        }
        
        public static string ID_LeverArm_Watermark {
            get {
                return ResourceManager.GetString("ID_LeverArm_Watermark", resourceCulture);
            }
        }
        
        public static string ID_Limit {
            get {
                return ResourceManager.GetString("ID_Limit", resourceCulture);
            }
        }
        
        public static string ID_LinearCombi {
            get {
                return ResourceManager.GetString("ID_LinearCombi", resourceCulture);
            }
        }
        
        public static string ID_LinearSeparate {
            get {
                return ResourceManager.GetString("ID_LinearSeparate", resourceCulture);
            }
        }
        
        public static string ID_LineModule {
            get {
                return ResourceManager.GetString("ID_LineModule", resourceCulture);
            }
        }
        
        public static string ID_LineModule_ALM {
            get {
                return ResourceManager.GetString("ID_LineModule_ALM", resourceCulture);
            }
        }
        
        public static string ID_LineModule_BLM {
            get {
                return ResourceManager.GetString("ID_LineModule_BLM", resourceCulture);
            }
        }
        
        public static string ID_LineModule_ConfigurationNotAvailable {
            get {
                return ResourceManager.GetString("ID_LineModule_ConfigurationNotAvailable", resourceCulture);
            }
        }
        
        public static string ID_LineModule_Derating_Tooltip {
            get {
                return ResourceManager.GetString("ID_LineModule_Derating_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_LineModule_Protective_Devices_Info_Link {
            get {
                return ResourceManager.GetString("ID_LineModule_Protective_Devices_Info_Link", resourceCulture);
            }
        }
        
        public static string ID_LineModule_Protective_Devices_Info_Message {
            get {
                return ResourceManager.GetString("ID_LineModule_Protective_Devices_Info_Message", resourceCulture);
            }
        }
        
        public static string ID_LineModule_Reduces_Power_Tooltip {
            get {
                return ResourceManager.GetString("ID_LineModule_Reduces_Power_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_LineModule_SLM {
            get {
                return ResourceManager.GetString("ID_LineModule_SLM", resourceCulture);
            }
        }
        
        public static string ID_LineModule_SuitabilityHeader {
            get {
                return ResourceManager.GetString("ID_LineModule_SuitabilityHeader", resourceCulture);
            }
        }
        
        public static string ID_LineModuleLineVoltageInfoTooltip {
            get {
                return ResourceManager.GetString("ID_LineModuleLineVoltageInfoTooltip", resourceCulture);
            }
        }
        
        public static string ID_LineModuleSuitability_ContinuousRegenerativePower {
            get {
                return ResourceManager.GetString("ID_LineModuleSuitability_ContinuousRegenerativePower", resourceCulture);
            }
        }
        
        public static string ID_LineModuleSuitability_MaxPower {
            get {
                return ResourceManager.GetString("ID_LineModuleSuitability_MaxPower", resourceCulture);
            }
        }
        
        public static string ID_LineModuleSuitability_MaxRegenerativePower {
            get {
                return ResourceManager.GetString("ID_LineModuleSuitability_MaxRegenerativePower", resourceCulture);
            }
        }
        
        public static string ID_LineModuleType {
            get {
                return ResourceManager.GetString("ID_LineModuleType", resourceCulture);
            }
        }
        
        public static string ID_LineVoltage {
            get {
                return ResourceManager.GetString("ID_LineVoltage", resourceCulture);
            }
        }
        
        public static string ID_LiniearSynchronousMotor {
            get {
                return ResourceManager.GetString("ID_LiniearSynchronousMotor", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_BaseLoad {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_BaseLoad", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_CommonOverloadAsPower {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_CommonOverloadAsPower", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_CommonOverloadAsPowerWithOverload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_CommonOverloadAsPowerWithOverload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_CommonOverloadAsTorque {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_CommonOverloadAsTorque", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_CommonOverloadAsTorqueWithOverload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_CommonOverloadAsTorqueWithOverload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_ConstantPower {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_ConstantPower", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_ConstantTorque {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_ConstantTorque", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_CornerSpeed {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_CornerSpeed", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_Curve {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_Curve", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_Curve_Error {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_Curve_Error", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_DeleteColumn {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_DeleteColumn", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_Empty_Warning {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_Empty_Warning", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_FurtherLoadPointNumber {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_FurtherLoadPointNumber", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_FurtherLoadPoints {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_FurtherLoadPoints", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_FurtherLoadPoints_BaseLoad", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_FurtherLoadPoints_Label {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_FurtherLoadPoints_Label", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_FurtherLoadPoints_LoadSpeed", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_FurtherLoadPoints_Overload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_FurtherLoadPoints_Overload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_InsertColumn {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_InsertColumn", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_Invalid_Error {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_Invalid_Error", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_LinearTorque {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_LinearTorque", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_LoadBehavior {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_LoadBehavior", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_LoadParameters {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_LoadParameters", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_LoadParameters_Label {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_LoadParameters_Label", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_MaxLoadSpeed {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_MaxLoadSpeed", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_MaxOverloadAsPower {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_MaxOverloadAsPower", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_MaxOverloadAsPowerWithOverload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_MaxOverloadAsPowerWithOverload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_MaxOverloadAsTorque {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_MaxOverloadAsTorque", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_MaxOverloadAsTorqueWithOverload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_MaxOverloadAsTorqueWithOverload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_MinLoadSpeed {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_MinLoadSpeed", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_Overload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_Overload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_OverloadAsPower {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_OverloadAsPower", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_OverloadAsPowerWithOverload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_OverloadAsPowerWithOverload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_OverloadAsTorque {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_OverloadAsTorque", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_OverloadAsTorqueWithOverload {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_OverloadAsTorqueWithOverload", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristic_SquareLawTorque {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristic_SquareLawTorque", resourceCulture);
            }
        }
        
        public static string ID_LoadCharacteristicDimensioning {
            get {
                return ResourceManager.GetString("ID_LoadCharacteristicDimensioning", resourceCulture);
            }
        }
        
        public static string ID_LoadContainer {
            get {
                return ResourceManager.GetString("ID_LoadContainer", resourceCulture);
            }
        }
        
        public static string ID_LoadContainer_MissingDevice {
            get {
                return ResourceManager.GetString("ID_LoadContainer_MissingDevice", resourceCulture);
            }
        }
        
        public static string ID_LoadContainerProperties {
            get {
                return ResourceManager.GetString("ID_LoadContainerProperties", resourceCulture);
            }
        }
        
        public static string ID_LoadCurve {
            get {
                return ResourceManager.GetString("ID_LoadCurve", resourceCulture);
            }
        }
        
        public static string ID_LoadCurveLinearMotor {
            get {
                return ResourceManager.GetString("ID_LoadCurveLinearMotor", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle {
            get {
                return ResourceManager.GetString("ID_LoadCycle", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_AccelerationType_Constant {
            get {
                return ResourceManager.GetString("ID_LoadCycle_AccelerationType_Constant", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_AccelerationType_Linear {
            get {
                return ResourceManager.GetString("ID_LoadCycle_AccelerationType_Linear", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_AccelerationType_Square {
            get {
                return ResourceManager.GetString("ID_LoadCycle_AccelerationType_Square", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_AccelerationType_Unknown {
            get {
                return ResourceManager.GetString("ID_LoadCycle_AccelerationType_Unknown", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_Curve_Axis_Duration {
            get {
                return ResourceManager.GetString("ID_LoadCycle_Curve_Axis_Duration", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_Curve_Axis_Time {
            get {
                return ResourceManager.GetString("ID_LoadCycle_Curve_Axis_Time", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_Curve_Curve_Axis_Speed {
            get {
                return ResourceManager.GetString("ID_LoadCycle_Curve_Curve_Axis_Speed", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_Curve_Curve_Axis_Torque {
            get {
                return ResourceManager.GetString("ID_LoadCycle_Curve_Curve_Axis_Torque", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_Curve_Speed {
            get {
                return ResourceManager.GetString("ID_LoadCycle_Curve_Speed", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_Curve_Speed_Discretized {
            get {
                return ResourceManager.GetString("ID_LoadCycle_Curve_Speed_Discretized", resourceCulture);
            }
        }
        
        public static string ID_LoadCycle_Curve_Torque {
            get {
                return ResourceManager.GetString("ID_LoadCycle_Curve_Torque", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
