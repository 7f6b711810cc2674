namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        public static string ID_TerminalModule_TM41_3 {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM41_3", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_TM54F {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM54F", resourceCulture);
            }
        }
        
        public static string ID_TerminalModuleNamesWithIndex {
            get {
                return ResourceManager.GetString("ID_TerminalModuleNamesWithIndex", resourceCulture);
            }
        }
        
        public static string ID_TerminalModules_SupplementarySystemComponents {
            get {
                return ResourceManager.GetString("ID_TerminalModules_SupplementarySystemComponents", resourceCulture);
            }
        }
        
        public static string ID_TerminalModuleTable_Header_Comment {
            get {
                return ResourceManager.GetString("ID_TerminalModuleTable_Header_Comment", resourceCulture);
            }
        }
        
        public static string ID_TerminalModuleTable_Header_Name {
            get {
                return ResourceManager.GetString("ID_TerminalModuleTable_Header_Name", resourceCulture);
            }
        }
        
        public static string ID_TerminalModuleTable_Header_Performance {
            get {
                return ResourceManager.GetString("ID_TerminalModuleTable_Header_Performance", resourceCulture);
            }
        }
        
        public static string ID_TerminalModuleTable_Header_Type {
            get {
                return ResourceManager.GetString("ID_TerminalModuleTable_Header_Type", resourceCulture);
            }
        }
        
        public static string ID_TerminalTooltiptextConnected {
            get {
                return ResourceManager.GetString("ID_TerminalTooltiptextConnected", resourceCulture);
            }
        }
        
        public static string ID_TerminalTooltiptextNotConnected {
            get {
                return ResourceManager.GetString("ID_TerminalTooltiptextNotConnected", resourceCulture);
            }
        }
        
        public static string ID_TerminalVoltage {
            get {
                return ResourceManager.GetString("ID_TerminalVoltage", resourceCulture);
            }
        }
        
        public static string ID_ThermalLoadPoint {
            get {
                return ResourceManager.GetString("ID_ThermalLoadPoint", resourceCulture);
            }
        }
        
        public static string ID_ThermalRelevantForce {
            get {
                return ResourceManager.GetString("ID_ThermalRelevantForce", resourceCulture);
            }
        }
        
        public static string ID_ThermalRelevantTorque {
            get {
                return ResourceManager.GetString("ID_ThermalRelevantTorque", resourceCulture);
            }
        }
        
        public static string ID_ThermalStaticForce {
            get {
                return ResourceManager.GetString("ID_ThermalStaticForce", resourceCulture);
            }
        }
        
        public static string ID_ThermalStaticForceF0 {
            get {
                return ResourceManager.GetString("ID_ThermalStaticForceF0", resourceCulture);
            }
        }
        
        public static string ID_ThermalStaticTorque {
            get {
                return ResourceManager.GetString("ID_ThermalStaticTorque", resourceCulture);
            }
        }
        
        public static string ID_ThermalUtilization {
            get {
                return ResourceManager.GetString("ID_ThermalUtilization", resourceCulture);
            }
        }
        
        public static string ID_ThirdExtensionCable {
            get {
                return ResourceManager.GetString("ID_ThirdExtensionCable", resourceCulture);
            }
        }
        
        public static string ID_ThirdExtensionCable_Abbr {
            get {
                return ResourceManager.GetString("ID_ThirdExtensionCable_Abbr", resourceCulture);
            }
        }
        
        public static string ID_ThreeExtensionCables {
            get {
                return ResourceManager.GetString("ID_ThreeExtensionCables", resourceCulture);
            }
        }
        
        public static string ID_TiltingTorque {
            get {
                return ResourceManager.GetString("ID_TiltingTorque", resourceCulture);
            }
        }
        
        public static string ID_Time {
            get {
                return ResourceManager.GetString("ID_Time", resourceCulture);
            }
        }
        
        public static string ID_Time_microsecond {
            get {
                return ResourceManager.GetString("ID_Time_microsecond", resourceCulture);
            }
        }
        
        public static string ID_Time_second {
            get {
                return ResourceManager.GetString("ID_Time_second", resourceCulture);
            }
        }
        
        public static string ID_Time_t {
            get {
                return ResourceManager.GetString("ID_Time_t", resourceCulture);
            }
        }
        
        public static string ID_TimeSpeedCurve {
            get {
                return ResourceManager.GetString("ID_TimeSpeedCurve", resourceCulture);
            }
        }
        
        public static string ID_TimeVelocityCurve {
            get {
                return ResourceManager.GetString("ID_TimeVelocityCurve", resourceCulture);
            }
        }
        
        public static string ID_TitleErrorAtexDriveTrain {
            get {
                return ResourceManager.GetString("ID_TitleErrorAtexDriveTrain", resourceCulture);
            }
        }
        
        public static string ID_TitleHintThermalBehaviour4ServoWithAdapter {
            get {
                return ResourceManager.GetString("ID_TitleHintThermalBehaviour4ServoWithAdapter", resourceCulture);
            }
        }
        
        public static string ID_TitleValidationMotorDataPersisted {
            get {
                return ResourceManager.GetString("ID_TitleValidationMotorDataPersisted", resourceCulture);
            }
        }
        
        public static string ID_ToolTip_LoadRequirements {
            get {
                return ResourceManager.GetString("ID_ToolTip_LoadRequirements", resourceCulture);
            }
        }
        
        public static string ID_ToolTip_NoPossibleSolutionSelected {
            get {
                return ResourceManager.GetString("ID_ToolTip_NoPossibleSolutionSelected", resourceCulture);
            }
        }
        
        public static string ID_Tooltip_Range_Template {
            get {
                return ResourceManager.GetString("ID_Tooltip_Range_Template", resourceCulture);
            }
        }
        
        public static string ID_Tooltip_Range_Template_Integer {
            get {
                return ResourceManager.GetString("ID_Tooltip_Range_Template_Integer", resourceCulture);
            }
        }
        
        public static string ID_ToolTop_RefreshTraversingDistance {
            get {
                return ResourceManager.GetString("ID_ToolTop_RefreshTraversingDistance", resourceCulture);
            }
        }
        
        public static string ID_ToothPitch {
            get {
                return ResourceManager.GetString("ID_ToothPitch", resourceCulture);
            }
        }
        
        public static string ID_Torque {
            get {
                return ResourceManager.GetString("ID_Torque", resourceCulture);
            }
        }
        
        public static string ID_Torque_kNm {
            get {
                return ResourceManager.GetString("ID_Torque_kNm", resourceCulture);
            }
        }
        
        public static string ID_Torque_M {
            get {
                return ResourceManager.GetString("ID_Torque_M", resourceCulture);
            }
        }
        
        public static string ID_Torque_Nm {
            get {
                return ResourceManager.GetString("ID_Torque_Nm", resourceCulture);
            }
        }
        
        public static string ID_TorqueLimit {
            get {
                return ResourceManager.GetString("ID_TorqueLimit", resourceCulture);
            }
        }
        
        public static string ID_TorqueOff_TooltipText {
            get {
                return ResourceManager.GetString("ID_TorqueOff_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_TorsionalStiffness_Nm_per_arcmin {
            get {
                return ResourceManager.GetString("ID_TorsionalStiffness_Nm_per_arcmin", resourceCulture);
            }
        }
        
        public static string ID_TorsionalStifness {
            get {
                return ResourceManager.GetString("ID_TorsionalStifness", resourceCulture);
            }
        }
        
        public static string ID_Total_Width {
            get {
                return ResourceManager.GetString("ID_Total_Width", resourceCulture);
            }
        }
        
        public static string ID_Trailable {
            get {
                return ResourceManager.GetString("ID_Trailable", resourceCulture);
            }
        }
        
        public static string ID_Transmission_Invalid_Values {
            get {
                return ResourceManager.GetString("ID_Transmission_Invalid_Values", resourceCulture);
            }
        }
        
        public static string ID_TwoExtensionCables {
            get {
                return ResourceManager.GetString("ID_TwoExtensionCables", resourceCulture);
            }
        }
        
        public static string ID_Type {
            get {
                return ResourceManager.GetString("ID_Type", resourceCulture);
            }
        }
        
        public static string ID_TypeOfConstruction {
            get {
                return ResourceManager.GetString("ID_TypeOfConstruction", resourceCulture);
            }
        }
        
        public static string ID_TypeOfConstruction_Booksize {
            get {
                return ResourceManager.GetString("ID_TypeOfConstruction_Booksize", resourceCulture);
            }
        }
        
        public static string ID_TypeOfConstruction_BooksizeCompact {
            get {
                return ResourceManager.GetString("ID_TypeOfConstruction_BooksizeCompact", resourceCulture);
            }
        }
        
        public static string ID_TypeOfConstruction_Chassis {
            get {
                return ResourceManager.GetString("ID_TypeOfConstruction_Chassis", resourceCulture);
            }
        }
        
        public static string ID_TypeOfConstruction_Chassis_2 {
            get {
                return ResourceManager.GetString("ID_TypeOfConstruction_Chassis_2", resourceCulture);
            }
        }
        
        public static string ID_TypeOfConstruction_Combi {
            get {
                return ResourceManager.GetString("ID_TypeOfConstruction_Combi", resourceCulture);
            }
        }
        
        public static string ID_TypeOfConstruction_Masterdrives {
            get {
                return ResourceManager.GetString("ID_TypeOfConstruction_Masterdrives", resourceCulture);
            }
        }
        
        public static string ID_U_Winding_Tooltip {
            get {
                return ResourceManager.GetString("ID_U_Winding_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_Unassign_All_Axes {
            get {
                return ResourceManager.GetString("ID_Unassign_All_Axes", resourceCulture);
            }
        }
        
        public static string ID_UnassignAll_Drive_Objects_Tooltip {
            get {
                return ResourceManager.GetString("ID_UnassignAll_Drive_Objects_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_UnderOperatingConditions {
            get {
                return ResourceManager.GetString("ID_UnderOperatingConditions", resourceCulture);
            }
        }
        
        public static string ID_Unit {
            get {
                return ResourceManager.GetString("ID_Unit", resourceCulture);
            }
        }
        
        public static string ID_UnitForceAxis {
            get {
                return ResourceManager.GetString("ID_UnitForceAxis", resourceCulture);
            }
        }
        
        public static string ID_UnitVelocityAxis {
            get {
                return ResourceManager.GetString("ID_UnitVelocityAxis", resourceCulture);
            }
        }
        
        public static string ID_UseFilter {
            get {
                return ResourceManager.GetString("ID_UseFilter", resourceCulture);
            }
        }
        
        public static string ID_UseRatioCorridor {
            get {
                return ResourceManager.GetString("ID_UseRatioCorridor", resourceCulture);
            }
        }
        
        public static string ID_UserExplanation {
            get {
                return ResourceManager.GetString("ID_UserExplanation", resourceCulture);
            }
        }
        
        public static string ID_UserRequirements {
            get {
                return ResourceManager.GetString("ID_UserRequirements", resourceCulture);
            }
        }
        
        public static string ID_UseSecondSmxSlot {
            get {
                return ResourceManager.GetString("ID_UseSecondSmxSlot", resourceCulture);
            }
        }
        
        public static string ID_Utilization {
            get {
                return ResourceManager.GetString("ID_Utilization", resourceCulture);
            }
        }
        
        public static string ID_UtilizationOfMaximumCurrent {
            get {
                return ResourceManager.GetString("ID_UtilizationOfMaximumCurrent", resourceCulture);
            }
        }
        
        public static string ID_UtilizationOfMaximumTorque {
            get {
                return ResourceManager.GetString("ID_UtilizationOfMaximumTorque", resourceCulture);
            }
        }
        
        public static string ID_ValidateLineModuleAgainst_AmbientConditions_Message {
            get {
                return ResourceManager.GetString("ID_ValidateLineModuleAgainst_AmbientConditions_Message", resourceCulture);
            }
        }
        
        public static string ID_ValidateLineModuleAgainst_AmbientConditions_Title {
            get {
                return ResourceManager.GetString("ID_ValidateLineModuleAgainst_AmbientConditions_Title", resourceCulture);
            }
        }
        
        public static string ID_ValidateLineModuleAgainst_DcLinkCapacitance_Message {
            get {
                return ResourceManager.GetString("ID_ValidateLineModuleAgainst_DcLinkCapacitance_Message", resourceCulture);
            }
        }
        
        public static string ID_ValidateLineModuleAgainst_DcLinkCapacitance_Title {
            get {
                return ResourceManager.GetString("ID_ValidateLineModuleAgainst_DcLinkCapacitance_Title", resourceCulture);
            }
        }
        
        public static string ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Message {
            get {
                return ResourceManager.GetString("ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Message", resourceCulture);
            }
        }
        
        public static string ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Title {
            get {
                return ResourceManager.GetString("ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Title", resourceCulture);
            }
        }
        
        public static string ID_ValidateLineModuleAgainst_EffectivePowerCableLength_WarningMessage {
            get {
                return ResourceManager.GetString("ID_ValidateLineModuleAgainst_EffectivePowerCableLength_WarningMessage", resourceCulture);
            }
        }
        
        public static string ID_Validation_DcLinkPowerSuitability_Message {
            get {
                return ResourceManager.GetString("ID_Validation_DcLinkPowerSuitability_Message", resourceCulture);
            }
        }
        
        public static string ID_Validation_DcLinkPowerSuitability_Title {
            get {
                return ResourceManager.GetString("ID_Validation_DcLinkPowerSuitability_Title", resourceCulture);
            }
        }
        
        public static string ID_Validation_EmptyMotionProfile {
            get {
                return ResourceManager.GetString("ID_Validation_EmptyMotionProfile", resourceCulture);
            }
        }
        
        public static string ID_Validation_ExternalRadialForceTitle {
            get {
                return ResourceManager.GetString("ID_Validation_ExternalRadialForceTitle", resourceCulture);
            }
        }
        
        public static string ID_Validation_InvalidMotionProfileData {
            get {
                return ResourceManager.GetString("ID_Validation_InvalidMotionProfileData", resourceCulture);
            }
        }
        
        public static string ID_Validation_InvalidMotionProfileMessage {
            get {
                return ResourceManager.GetString("ID_Validation_InvalidMotionProfileMessage", resourceCulture);
            }
        }
        
        public static string ID_Validation_InvalidMotionProfileTitle {
            get {
                return ResourceManager.GetString("ID_Validation_InvalidMotionProfileTitle", resourceCulture);
            }
        }
        
        public static string ID_Validation_InvalidObjectsEditor {
            get {
                return ResourceManager.GetString("ID_Validation_InvalidObjectsEditor", resourceCulture);
            }
        }
        
        public static string ID_Validation_MechanicalSystem {
            get {
                return ResourceManager.GetString("ID_Validation_MechanicalSystem", resourceCulture);
            }
        }
        
        public static string ID_Validation_MechanicalSystem_Title {
            get {
                return ResourceManager.GetString("ID_Validation_MechanicalSystem_Title", resourceCulture);
            }
        }
        
        public static string ID_Validation_TerminalModulesNotSupportedMessage {
            get {
                return ResourceManager.GetString("ID_Validation_TerminalModulesNotSupportedMessage", resourceCulture);
            }
        }
        
        public static string ID_Validation_TerminalModulesNotSupportedTitle {
            get {
                return ResourceManager.GetString("ID_Validation_TerminalModulesNotSupportedTitle", resourceCulture);
            }
        }
        
        public static string ID_ValidationCableIncomplete {
            get {
                return ResourceManager.GetString("ID_ValidationCableIncomplete", resourceCulture);
            }
        }
        
        public static string ID_ValidationCableInconclusive {
            get {
                return ResourceManager.GetString("ID_ValidationCableInconclusive", resourceCulture);
            }
        }
        
        public static string ID_ValidationCablesNotOk {
            get {
                return ResourceManager.GetString("ID_ValidationCablesNotOk", resourceCulture);
            }
        }
        
        public static string ID_ValidationCableTitle {
            get {
                return ResourceManager.GetString("ID_ValidationCableTitle", resourceCulture);
            }
        }
        
        public static string ID_ValidationDriveSystem {
            get {
                return ResourceManager.GetString("ID_ValidationDriveSystem", resourceCulture);
            }
        }
        
        public static string ID_ValidationDriveSystemAgainstDimensioning {
            get {
                return ResourceManager.GetString("ID_ValidationDriveSystemAgainstDimensioning", resourceCulture);
            }
        }
        
        public static string ID_ValidationDriveSystemAgainstOperatingConditions {
            get {
                return ResourceManager.GetString("ID_ValidationDriveSystemAgainstOperatingConditions", resourceCulture);
            }
        }
        
        public static string ID_ValidationDriveSystemVsPortfolioSettings {
            get {
                return ResourceManager.GetString("ID_ValidationDriveSystemVsPortfolioSettings", resourceCulture);
            }
        }
        
        public static string ID_ValidationDriveSytemAgainstLoad {
            get {
                return ResourceManager.GetString("ID_ValidationDriveSytemAgainstLoad", resourceCulture);
            }
        }
        
        public static string ID_ValidationFcAgainstDimensioning {
            get {
                return ResourceManager.GetString("ID_ValidationFcAgainstDimensioning", resourceCulture);
            }
        }
        
        public static string ID_ValidationFcAgainstMotor {
            get {
                return ResourceManager.GetString("ID_ValidationFcAgainstMotor", resourceCulture);
            }
        }
        
        public static string ID_ValidationFcVsPortfolioSettings {
            get {
                return ResourceManager.GetString("ID_ValidationFcVsPortfolioSettings", resourceCulture);
            }
        }
        
        public static string ID_ValidationFreqConv {
            get {
                return ResourceManager.GetString("ID_ValidationFreqConv", resourceCulture);
            }
        }
        
        public static string ID_ValidationFreqConvOptionCombination {
            get {
                return ResourceManager.GetString("ID_ValidationFreqConvOptionCombination", resourceCulture);
            }
        }
        
        public static string ID_ValidationGearBoxAgainstLoad {
            get {
                return ResourceManager.GetString("ID_ValidationGearBoxAgainstLoad", resourceCulture);
            }
        }
        
        public static string ID_ValidationGearboxFitsMotor {
            get {
                return ResourceManager.GetString("ID_ValidationGearboxFitsMotor", resourceCulture);
            }
        }
        
        public static string ID_ValidationLineModule {
            get {
                return ResourceManager.GetString("ID_ValidationLineModule", resourceCulture);
            }
        }
        
        public static string ID_ValidationLineModuleAgainstLineModuleType {
            get {
                return ResourceManager.GetString("ID_ValidationLineModuleAgainstLineModuleType", resourceCulture);
            }
        }
        
        public static string ID_ValidationLineModuleAgainstLineVoltage {
            get {
                return ResourceManager.GetString("ID_ValidationLineModuleAgainstLineVoltage", resourceCulture);
            }
        }
        
        public static string ID_ValidationLineModuleAgainstPowerRequirements {
            get {
                return ResourceManager.GetString("ID_ValidationLineModuleAgainstPowerRequirements", resourceCulture);
            }
        }
        
        public static string ID_ValidationMessageFcAgainstAmbientConditions {
            get {
                return ResourceManager.GetString("ID_ValidationMessageFcAgainstAmbientConditions", resourceCulture);
            }
        }
        
        public static string ID_ValidationMessageMomoAgainstAmbientConditions {
            get {
                return ResourceManager.GetString("ID_ValidationMessageMomoAgainstAmbientConditions", resourceCulture);
            }
        }
        
        public static string ID_ValidationMoMoAgainstMotor {
            get {
                return ResourceManager.GetString("ID_ValidationMoMoAgainstMotor", resourceCulture);
            }
        }
        
        public static string ID_ValidationMoMoAgainstPortfolioSettings {
            get {
                return ResourceManager.GetString("ID_ValidationMoMoAgainstPortfolioSettings", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotor {
            get {
                return ResourceManager.GetString("ID_ValidationMotor", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorAgainstDimensioning {
            get {
                return ResourceManager.GetString("ID_ValidationMotorAgainstDimensioning", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorAgainstLoad {
            get {
                return ResourceManager.GetString("ID_ValidationMotorAgainstLoad", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorAgainstOperatingConditions {
            get {
                return ResourceManager.GetString("ID_ValidationMotorAgainstOperatingConditions", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorAgainstTheMechanicalBrake {
            get {
                return ResourceManager.GetString("ID_ValidationMotorAgainstTheMechanicalBrake", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorAllowsVPM {
            get {
                return ResourceManager.GetString("ID_ValidationMotorAllowsVPM", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorDataPersisted {
            get {
                return ResourceManager.GetString("ID_ValidationMotorDataPersisted", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorFreqConvCombination {
            get {
                return ResourceManager.GetString("ID_ValidationMotorFreqConvCombination", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorFreqConvConfigCombination {
            get {
                return ResourceManager.GetString("ID_ValidationMotorFreqConvConfigCombination", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorModule {
            get {
                return ResourceManager.GetString("ID_ValidationMotorModule", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorOptionCombination {
            get {
                return ResourceManager.GetString("ID_ValidationMotorOptionCombination", resourceCulture);
            }
        }
        
        public static string ID_ValidationMotorVsPortfolioSettings {
            get {
                return ResourceManager.GetString("ID_ValidationMotorVsPortfolioSettings", resourceCulture);
            }
        }
        
        public static string ID_ValidationOfAirGap {
            get {
                return ResourceManager.GetString("ID_ValidationOfAirGap", resourceCulture);
            }
        }
        
        public static string ID_ValidationOfCurrentCalculability {
            get {
                return ResourceManager.GetString("ID_ValidationOfCurrentCalculability", resourceCulture);
            }
        }
        
        public static string ID_ValidationOfTraversingDistance {
            get {
                return ResourceManager.GetString("ID_ValidationOfTraversingDistance", resourceCulture);
            }
        }
        
        public static string ID_ValidationSelectedFreqConv {
            get {
                return ResourceManager.GetString("ID_ValidationSelectedFreqConv", resourceCulture);
            }
        }
        
        public static string ID_ValidationTitleFcAgainstAmbientConditions {
            get {
                return ResourceManager.GetString("ID_ValidationTitleFcAgainstAmbientConditions", resourceCulture);
            }
        }
        
        public static string ID_ValidationTitleMomoAgainstAmbientConditions {
            get {
                return ResourceManager.GetString("ID_ValidationTitleMomoAgainstAmbientConditions", resourceCulture);
            }
        }
        
        public static string ID_Value {
            get {
                return ResourceManager.GetString("ID_Value", resourceCulture);
            }
        }
        
        public static string ID_Value_Header {
            get {
                return ResourceManager.GetString("ID_Value_Header", resourceCulture);
            }
        }
        
        public static string ID_ValueWithUnit_Format {
            get {
                return ResourceManager.GetString("ID_ValueWithUnit_Format", resourceCulture);
            }
        }
        
        public static string ID_Velocity {
            get {
                return ResourceManager.GetString("ID_Velocity", resourceCulture);
            }
        }
        
        public static string ID_Velocity_Meter_per_sec {
            get {
                return ResourceManager.GetString("ID_Velocity_Meter_per_sec", resourceCulture);
            }
        }
        
        public static string ID_Velocity_v {
            get {
                return ResourceManager.GetString("ID_Velocity_v", resourceCulture);
            }
        }
        
        public static string ID_Version {
            get {
                return ResourceManager.GetString("ID_Version", resourceCulture);
            }
        }
        
        public static string ID_Voltage_Connection {
            get {
                return ResourceManager.GetString("ID_Voltage_Connection", resourceCulture);
            }
        }
        
        public static string ID_Voltage_kV {
            get {
                return ResourceManager.GetString("ID_Voltage_kV", resourceCulture);
            }
        }
        
        public static string ID_Voltage_Limit_Label {
            get {
                return ResourceManager.GetString("ID_Voltage_Limit_Label", resourceCulture);
            }
        }
        
        public static string ID_Voltage_MV {
            get {
                return ResourceManager.GetString("ID_Voltage_MV", resourceCulture);
            }
        }
        
        public static string ID_Voltage_V {
            get {
                return ResourceManager.GetString("ID_Voltage_V", resourceCulture);
            }
        }
        
        public static string ID_VoltageLimitCurve {
            get {
                return ResourceManager.GetString("ID_VoltageLimitCurve", resourceCulture);
            }
        }
        
        public static string ID_VoltageLimitCurveWithStf {
            get {
                return ResourceManager.GetString("ID_VoltageLimitCurveWithStf", resourceCulture);
            }
        }
        
        public static string ID_WarningEmptyAxis_Message {
            get {
                return ResourceManager.GetString("ID_WarningEmptyAxis_Message", resourceCulture);
            }
        }
        
        public static string ID_WarningEmptyAxis_Name {
            get {
                return ResourceManager.GetString("ID_WarningEmptyAxis_Name", resourceCulture);
            }
        }
        
        public static string ID_WaterCooledColdPlate {
            get {
                return ResourceManager.GetString("ID_WaterCooledColdPlate", resourceCulture);
            }
        }
        
        public static string ID_WaterCooling {
            get {
                return ResourceManager.GetString("ID_WaterCooling", resourceCulture);
            }
        }
        
        public static string ID_WheelsRollingBearings {
            get {
                return ResourceManager.GetString("ID_WheelsRollingBearings", resourceCulture);
            }
        }
        
        public static string ID_WheelsSlideBearings {
            get {
                return ResourceManager.GetString("ID_WheelsSlideBearings", resourceCulture);
            }
        }
        
        public static string ID_Width {
            get {
                return ResourceManager.GetString("ID_Width", resourceCulture);
            }
        }
        
        public static string ID_Winding_200VD {
            get {
                return ResourceManager.GetString("ID_Winding_200VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_220VD {
            get {
                return ResourceManager.GetString("ID_Winding_220VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_230VD {
            get {
                return ResourceManager.GetString("ID_Winding_230VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_230VS {
            get {
                return ResourceManager.GetString("ID_Winding_230VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_240VD {
            get {
                return ResourceManager.GetString("ID_Winding_240VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_254VD {
            get {
                return ResourceManager.GetString("ID_Winding_254VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_330VD {
            get {
                return ResourceManager.GetString("ID_Winding_330VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_345VS {
            get {
                return ResourceManager.GetString("ID_Winding_345VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_380VD {
            get {
                return ResourceManager.GetString("ID_Winding_380VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_380VS {
            get {
                return ResourceManager.GetString("ID_Winding_380VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_400VD {
            get {
                return ResourceManager.GetString("ID_Winding_400VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_400VS {
            get {
                return ResourceManager.GetString("ID_Winding_400VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_415VD {
            get {
                return ResourceManager.GetString("ID_Winding_415VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_415VS {
            get {
                return ResourceManager.GetString("ID_Winding_415VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_440VD {
            get {
                return ResourceManager.GetString("ID_Winding_440VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_440VS {
            get {
                return ResourceManager.GetString("ID_Winding_440VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_460VD {
            get {
                return ResourceManager.GetString("ID_Winding_460VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_460VS {
            get {
                return ResourceManager.GetString("ID_Winding_460VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_480VD {
            get {
                return ResourceManager.GetString("ID_Winding_480VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_480VS {
            get {
                return ResourceManager.GetString("ID_Winding_480VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_500VD {
            get {
                return ResourceManager.GetString("ID_Winding_500VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_500VS {
            get {
                return ResourceManager.GetString("ID_Winding_500VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_550VD {
            get {
                return ResourceManager.GetString("ID_Winding_550VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_550VS {
            get {
                return ResourceManager.GetString("ID_Winding_550VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_575VD {
            get {
                return ResourceManager.GetString("ID_Winding_575VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_575VS {
            get {
                return ResourceManager.GetString("ID_Winding_575VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_660VD {
            get {
                return ResourceManager.GetString("ID_Winding_660VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_660VS {
            get {
                return ResourceManager.GetString("ID_Winding_660VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_690VD {
            get {
                return ResourceManager.GetString("ID_Winding_690VD", resourceCulture);
            }
        }
        
        public static string ID_Winding_690VS {
            get {
                return ResourceManager.GetString("ID_Winding_690VS", resourceCulture);
            }
        }
        
        public static string ID_Winding_Voltage {
            get {
                return ResourceManager.GetString("ID_Winding_Voltage", resourceCulture);
            }
        }
        
        public static string ID_WithBrake {
            get {
                return ResourceManager.GetString("ID_WithBrake", resourceCulture);
            }
        }
        
        public static string ID_WithBrakeCores {
            get {
                return ResourceManager.GetString("ID_WithBrakeCores", resourceCulture);
            }
        }
        
        public static string ID_WithMountedFrequencyConverter {
            get {
                return ResourceManager.GetString("ID_WithMountedFrequencyConverter", resourceCulture);
            }
        }
        
        public static string ID_WithoutBrakeCores {
            get {
                return ResourceManager.GetString("ID_WithoutBrakeCores", resourceCulture);
            }
        }
        
        public static string ID_WoodOnSteel {
            get {
                return ResourceManager.GetString("ID_WoodOnSteel", resourceCulture);
            }
        }
        
        public static string ID_WormGearbox {
            get {
                return ResourceManager.GetString("ID_WormGearbox", resourceCulture);
            }
        }
        
        public static string ID_WormGearbox_Short {
            get {
                return ResourceManager.GetString("ID_WormGearbox_Short", resourceCulture);
            }
        }
        
        public static string ID_WormGearbox_shortcut {
            get {
                return ResourceManager.GetString("ID_WormGearbox_shortcut", resourceCulture);
            }
        }
        
        public static string ID_yes {
            get {
                return ResourceManager.GetString("ID_yes", resourceCulture);
            }
        }
        
        public static string ID_Zoom {
            get {
                return ResourceManager.GetString("ID_Zoom", resourceCulture);
            }
        }
    }
}
