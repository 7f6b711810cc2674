namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        public static string ID_Current_kA {
            get {
                return ResourceManager.GetString("ID_Current_kA", resourceCulture);
            }
        }
        
        public static string ID_Current_MA {
            get {
                return ResourceManager.GetString("ID_Current_MA", resourceCulture);
            }
        }
        
        public static string ID_Current_miliA {
            get {
                return ResourceManager.GetString("ID_Current_miliA", resourceCulture);
            }
        }
        
        public static string ID_Curve {
            get {
                return ResourceManager.GetString("ID_Curve", resourceCulture);
            }
        }
        
        public static string ID_Curve_BaseLoad {
            get {
                return ResourceManager.GetString("ID_Curve_BaseLoad", resourceCulture);
            }
        }
        
        public static string ID_Curve_BaseLoadPoints {
            get {
                return ResourceManager.GetString("ID_Curve_BaseLoadPoints", resourceCulture);
            }
        }
        
        public static string ID_Curve_Data_Editor {
            get {
                return ResourceManager.GetString("ID_Curve_Data_Editor", resourceCulture);
            }
        }
        
        public static string ID_Curve_OverLoad {
            get {
                return ResourceManager.GetString("ID_Curve_OverLoad", resourceCulture);
            }
        }
        
        public static string ID_Curve_OverloadPoints {
            get {
                return ResourceManager.GetString("ID_Curve_OverloadPoints", resourceCulture);
            }
        }
        
        public static string ID_CurveData {
            get {
                return ResourceManager.GetString("ID_CurveData", resourceCulture);
            }
        }
        
        public static string ID_CurvePopup {
            get {
                return ResourceManager.GetString("ID_CurvePopup", resourceCulture);
            }
        }
        
        public static string ID_CurveSettings {
            get {
                return ResourceManager.GetString("ID_CurveSettings", resourceCulture);
            }
        }
        
        public static string ID_CuSn_alloy {
            get {
                return ResourceManager.GetString("ID_CuSn_alloy", resourceCulture);
            }
        }
        
        public static string ID_CustomCable_OnlyLengthCheck {
            get {
                return ResourceManager.GetString("ID_CustomCable_OnlyLengthCheck", resourceCulture);
            }
        }
        
        public static string ID_CutColumn {
            get {
                return ResourceManager.GetString("ID_CutColumn", resourceCulture);
            }
        }
        
        public static string ID_CuZn_alloy {
            get {
                return ResourceManager.GetString("ID_CuZn_alloy", resourceCulture);
            }
        }
        
        public static string ID_Cycle {
            get {
                return ResourceManager.GetString("ID_Cycle", resourceCulture);
            }
        }
        
        public static string ID_DailyOperatingTime {
            get {
                return ResourceManager.GetString("ID_DailyOperatingTime", resourceCulture);
            }
        }
        
        public static string ID_DaisyChainSupply {
            get {
                return ResourceManager.GetString("ID_DaisyChainSupply", resourceCulture);
            }
        }
        
        public static string ID_DaisyChainSupply_Tooltip_InfoIcon {
            get {
                return ResourceManager.GetString("ID_DaisyChainSupply_Tooltip_InfoIcon", resourceCulture);
            }
        }
        
        public static string ID_Data {
            get {
                return ResourceManager.GetString("ID_Data", resourceCulture);
            }
        }
        
        public static string ID_DC_Link_Capacitance {
            get {
                return ResourceManager.GetString("ID_DC_Link_Capacitance", resourceCulture);
            }
        }
        
        public static string ID_DCLink {
            get {
                return ResourceManager.GetString("ID_DCLink", resourceCulture);
            }
        }
        
        public static string ID_DcLink_AdditionalPowerRule_Message {
            get {
                return ResourceManager.GetString("ID_DcLink_AdditionalPowerRule_Message", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Available {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Available", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Braking_Resistor {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Braking_Resistor", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Arrangement_Criteria {
            get {
                return ResourceManager.GetString("ID_DCLink_Arrangement_Criteria", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Arrangement_Custom {
            get {
                return ResourceManager.GetString("ID_DCLink_Arrangement_Custom", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Device_Details {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Device_Details", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_LimitText {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_LimitText", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_MaxAvailableDepth {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_MaxAvailableDepth", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_MaxAvailableHeight {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_MaxAvailableHeight", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_MaxAvailableWidth {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_MaxAvailableWidth", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Mount_Power_Components {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Mount_Power_Components", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_MountingSuitability {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_MountingSuitability", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Move_Down_Tooltip {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Move_Down_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Move_Left_Tooltip {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Move_Left_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Move_Right_Tooltip {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Move_Right_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Move_Up_Tooltip {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Move_Up_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_No_Device_Selected {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_No_Device_Selected", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Rearrange {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Rearrange", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Rearrange_Info {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Rearrange_Info", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Split {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Split", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Arrangement_Split_Info {
            get {
                return ResourceManager.GetString("ID_DcLink_Arrangement_Split_Info", resourceCulture);
            }
        }
        
        public static string ID_DcLink_AssignmentMessageTitle {
            get {
                return ResourceManager.GetString("ID_DcLink_AssignmentMessageTitle", resourceCulture);
            }
        }
        
        public static string ID_DcLink_AssignmentValidationError_Message {
            get {
                return ResourceManager.GetString("ID_DcLink_AssignmentValidationError_Message", resourceCulture);
            }
        }
        
        public static string ID_DcLink_AssisgnedAxes {
            get {
                return ResourceManager.GetString("ID_DcLink_AssisgnedAxes", resourceCulture);
            }
        }
        
        public static string ID_DcLink_BrakingModule_Incompatible_Module_ErrorMessage {
            get {
                return ResourceManager.GetString("ID_DcLink_BrakingModule_Incompatible_Module_ErrorMessage", resourceCulture);
            }
        }
        
        public static string ID_DcLink_BrakingModule_Incompatible_Module_Message_Title {
            get {
                return ResourceManager.GetString("ID_DcLink_BrakingModule_Incompatible_Module_Message_Title", resourceCulture);
            }
        }
        
        public static string ID_DcLink_BrakingModule_Missing_Resistor_Message_Title {
            get {
                return ResourceManager.GetString("ID_DcLink_BrakingModule_Missing_Resistor_Message_Title", resourceCulture);
            }
        }
        
        public static string ID_DcLink_BrakingModule_Missing_Resistor_WarningMessage {
            get {
                return ResourceManager.GetString("ID_DcLink_BrakingModule_Missing_Resistor_WarningMessage", resourceCulture);
            }
        }
        
        public static string ID_DcLink_BrakingResistorHintMessage {
            get {
                return ResourceManager.GetString("ID_DcLink_BrakingResistorHintMessage", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Clearance {
            get {
                return ResourceManager.GetString("ID_DCLink_Clearance", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Clearance_Clearence {
            get {
                return ResourceManager.GetString("ID_DCLink_Clearance_Clearence", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Clearance_DcLinkAdapter {
            get {
                return ResourceManager.GetString("ID_DCLink_Clearance_DcLinkAdapter", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Clearance_Editor_Adapter {
            get {
                return ResourceManager.GetString("ID_DcLink_Clearance_Editor_Adapter", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Clearance_Editor_Clearance {
            get {
                return ResourceManager.GetString("ID_DcLink_Clearance_Editor_Clearance", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Clearance_Editor_Jumper {
            get {
                return ResourceManager.GetString("ID_DcLink_Clearance_Editor_Jumper", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Clearance_Editor_Title {
            get {
                return ResourceManager.GetString("ID_DCLink_Clearance_Editor_Title", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Clearance_Jumper {
            get {
                return ResourceManager.GetString("ID_DCLink_Clearance_Jumper", resourceCulture);
            }
        }
        
        public static string ID_DCLink_ClearancePositionError_Message {
            get {
                return ResourceManager.GetString("ID_DCLink_ClearancePositionError_Message", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Components {
            get {
                return ResourceManager.GetString("ID_DCLink_Components", resourceCulture);
            }
        }
        
        public static string ID_DcLink_CycleTime {
            get {
                return ResourceManager.GetString("ID_DcLink_CycleTime", resourceCulture);
            }
        }
        
        public static string ID_DcLink_DcLinkArrangementTitle {
            get {
                return ResourceManager.GetString("ID_DcLink_DcLinkArrangementTitle", resourceCulture);
            }
        }
        
        public static string ID_DcLink_DcLinkComponentsTitle {
            get {
                return ResourceManager.GetString("ID_DcLink_DcLinkComponentsTitle", resourceCulture);
            }
        }
        
        public static string ID_DcLink_DcLinkPowerConfigurationTitle {
            get {
                return ResourceManager.GetString("ID_DcLink_DcLinkPowerConfigurationTitle", resourceCulture);
            }
        }
        
        public static string ID_DcLink_DcLinkRegenerativePowerTitle {
            get {
                return ResourceManager.GetString("ID_DcLink_DcLinkRegenerativePowerTitle", resourceCulture);
            }
        }
        
        public static string ID_DcLink_DeleteClearance {
            get {
                return ResourceManager.GetString("ID_DcLink_DeleteClearance", resourceCulture);
            }
        }
        
        public static string ID_DcLink_FreqConvNotDcLinkCapable {
            get {
                return ResourceManager.GetString("ID_DcLink_FreqConvNotDcLinkCapable", resourceCulture);
            }
        }
        
        public static string ID_DClink_HideResults {
            get {
                return ResourceManager.GetString("ID_DClink_HideResults", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_AssignedProductLimitation {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_AssignedProductLimitation", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_Cannot_Be_Coupled_FreqConv {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_Cannot_Be_Coupled_FreqConv", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_Cannot_Be_Coupled_MoMo {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_Cannot_Be_Coupled_MoMo", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_Dmm_Pair_Out_Of_Scope {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_Dmm_Pair_Out_Of_Scope", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_Dmm_Pair_Out_Of_Scope_Axis {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_Dmm_Pair_Out_Of_Scope_Axis", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_FC_Deleted {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_FC_Deleted", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_FC_FrameSize_Changed {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_FC_FrameSize_Changed", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_MoMo_Deleted {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_MoMo_Deleted", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Info_MoMo_FrameSize_Changed {
            get {
                return ResourceManager.GetString("ID_DcLink_Info_MoMo_FrameSize_Changed", resourceCulture);
            }
        }
        
        public static string ID_DcLink_InsertClearance {
            get {
                return ResourceManager.GetString("ID_DcLink_InsertClearance", resourceCulture);
            }
        }
        
        public static string ID_DCLink_InvalidInstallation {
            get {
                return ResourceManager.GetString("ID_DCLink_InvalidInstallation", resourceCulture);
            }
        }
        
        public static string ID_DcLink_MaxRegenerativePower_Info {
            get {
                return ResourceManager.GetString("ID_DcLink_MaxRegenerativePower_Info", resourceCulture);
            }
        }
        
        public static string ID_DcLink_MomoNotDcLinkCapable {
            get {
                return ResourceManager.GetString("ID_DcLink_MomoNotDcLinkCapable", resourceCulture);
            }
        }
        
        public static string ID_DcLink_NoAvailableComponentForConfiguration {
            get {
                return ResourceManager.GetString("ID_DcLink_NoAvailableComponentForConfiguration", resourceCulture);
            }
        }
        
        public static string ID_DcLink_ParaxialNotCalculableErrorMessage {
            get {
                return ResourceManager.GetString("ID_DcLink_ParaxialNotCalculableErrorMessage", resourceCulture);
            }
        }
        
        public static string ID_DcLink_ParaxialPowerInfo {
            get {
                return ResourceManager.GetString("ID_DcLink_ParaxialPowerInfo", resourceCulture);
            }
        }
        
        public static string ID_DcLink_ParaxialPowerValidationError {
            get {
                return ResourceManager.GetString("ID_DcLink_ParaxialPowerValidationError", resourceCulture);
            }
        }
        
        public static string ID_DcLink_ParaxialPowerValidationErrorTitle {
            get {
                return ResourceManager.GetString("ID_DcLink_ParaxialPowerValidationErrorTitle", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_AdditionalMaxPower {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_AdditionalMaxPower", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_AdditionalMeanPower {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_AdditionalMeanPower", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_AdditionalPowers {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_AdditionalPowers", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_AddMaxPowerToCalculation {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_AddMaxPowerToCalculation", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_AddNewGroup {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_AddNewGroup", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_AddRatedPowerToCalculation {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_AddRatedPowerToCalculation", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_AddToCalculation {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_AddToCalculation", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_AxisName {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_AxisName", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_Calculation_ParaxialRating {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_Calculation_ParaxialRating", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_Calculation_TotalPowerRating {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_Calculation_TotalPowerRating", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_ConcurrencyFactor {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_ConcurrencyFactor", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_ConsiderAdditionalPowers {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_ConsiderAdditionalPowers", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_DeleteGroup_Tooltip {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_DeleteGroup_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_Description {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_Description", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_GroupSelector_Title {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_GroupSelector_Title", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_LoadCurve {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_LoadCurve", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_MaxPower {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_MaxPower", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_MaxPowerFactor_LabelText {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_MaxPowerFactor_LabelText", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_MeanPower {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_MeanPower", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_MoveAxis_Tooltip {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_MoveAxis_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Power_PowerFromAssignedAxes {
            get {
                return ResourceManager.GetString("ID_DcLink_Power_PowerFromAssignedAxes", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_PowerGroup {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_PowerGroup", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_RemoveFromCalculation {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_RemoveFromCalculation", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_RemoveMaxPowerFromCalculation {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_RemoveMaxPowerFromCalculation", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_RemoveRatedPowerFromCalculation {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_RemoveRatedPowerFromCalculation", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Power_Sum {
            get {
                return ResourceManager.GetString("ID_DCLink_Power_Sum", resourceCulture);
            }
        }
        
        public static string ID_DCLink_PowerCalculationErrorMessage {
            get {
                return ResourceManager.GetString("ID_DCLink_PowerCalculationErrorMessage", resourceCulture);
            }
        }
        
        public static string ID_DCLink_PowerCalculationWarningMessage {
            get {
                return ResourceManager.GetString("ID_DCLink_PowerCalculationWarningMessage", resourceCulture);
            }
        }
        
        public static string ID_DcLink_PowerSuitability_Header {
            get {
                return ResourceManager.GetString("ID_DcLink_PowerSuitability_Header", resourceCulture);
            }
        }
        
        public static string ID_DcLink_PowerSuitability_HeaderInfo {
            get {
                return ResourceManager.GetString("ID_DcLink_PowerSuitability_HeaderInfo", resourceCulture);
            }
        }
        
        public static string ID_DCLink_Properties {
            get {
                return ResourceManager.GetString("ID_DCLink_Properties", resourceCulture);
            }
        }
        
        public static string ID_DcLink_Rated_Current {
            get {
                return ResourceManager.GetString("ID_DcLink_Rated_Current", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingModule {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingModule", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingModule_SpacingBoltsMessage {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingModule_SpacingBoltsMessage", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingModules_Title {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingModules_Title", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_BrakingModule {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_BrakingModule", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_BrakingResistorSelection {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_BrakingResistorSelection", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_ConstantPower {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_ConstantPower", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_CycleTime {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_CycleTime", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_CycleTimeIndex {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_CycleTimeIndex", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_ItemColumnHeader {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_ItemColumnHeader", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_LoadDuration {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_LoadDuration", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_LoadDurationIndex {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_LoadDurationIndex", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_MinimumAllowedBrakingResistance {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_MinimumAllowedBrakingResistance", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_MinimumAllowedBrakingResistance_Tooltip {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_MinimumAllowedBrakingResistance_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_Name {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_Name", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_OhmicResistance {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_OhmicResistance", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_BrakingResistors_PeakPower {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_BrakingResistors_PeakPower", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_DefaultBrakingModuleName {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_DefaultBrakingModuleName", resourceCulture);
            }
        }
        
        public static string ID_DcLink_RegenerativePower_ResistorSelection_Tooltip {
            get {
                return ResourceManager.GetString("ID_DcLink_RegenerativePower_ResistorSelection_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DClink_Results {
            get {
                return ResourceManager.GetString("ID_DClink_Results", resourceCulture);
            }
        }
        
        public static string ID_DClink_ShowResults {
            get {
                return ResourceManager.GetString("ID_DClink_ShowResults", resourceCulture);
            }
        }
        
        public static string ID_DcLinkArrangement_Require {
            get {
                return ResourceManager.GetString("ID_DcLinkArrangement_Require", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_AssignmentHeader {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_AssignmentHeader", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_AssignmentInfoButton {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_AssignmentInfoButton", resourceCulture);
            }
        }
        
        public static string ID_DcLinkAssignment_AxisList {
            get {
                return ResourceManager.GetString("ID_DcLinkAssignment_AxisList", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_CoolingMethodInfoTooltip {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_CoolingMethodInfoTooltip", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_DCLinkSupplySystem {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_DCLinkSupplySystem", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_DcLinkVoltage {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_DcLinkVoltage", resourceCulture);
            }
        }
        
        public static string ID_DcLinkAssignment_DcLinkVoltageTooltip {
            get {
                return ResourceManager.GetString("ID_DcLinkAssignment_DcLinkVoltageTooltip", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_LineVoltageInfoTooltip {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_LineVoltageInfoTooltip", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_SummaryAssignedAxes {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_SummaryAssignedAxes", resourceCulture);
            }
        }
        
        public static string ID_DCLinkAssignment_SummaryState {
            get {
                return ResourceManager.GetString("ID_DCLinkAssignment_SummaryState", resourceCulture);
            }
        }
        
        public static string ID_DcLinkCapacity {
            get {
                return ResourceManager.GetString("ID_DcLinkCapacity", resourceCulture);
            }
        }
        
        public static string ID_DCLinkCurrentCarryingCapacity {
            get {
                return ResourceManager.GetString("ID_DCLinkCurrentCarryingCapacity", resourceCulture);
            }
        }
        
        public static string ID_DCLinkPower_TotalDCLink {
            get {
                return ResourceManager.GetString("ID_DCLinkPower_TotalDCLink", resourceCulture);
            }
        }
        
        public static string ID_DcLinkRule_MoreThanSixAxesAssigned {
            get {
                return ResourceManager.GetString("ID_DcLinkRule_MoreThanSixAxesAssigned", resourceCulture);
            }
        }
        
        public static string ID_DcLinkRule_NoAxisAssigned {
            get {
                return ResourceManager.GetString("ID_DcLinkRule_NoAxisAssigned", resourceCulture);
            }
        }
        
        public static string ID_Deceleration {
            get {
                return ResourceManager.GetString("ID_Deceleration", resourceCulture);
            }
        }
        
        public static string ID_Deceleration_index {
            get {
                return ResourceManager.GetString("ID_Deceleration_index", resourceCulture);
            }
        }
        
        public static string ID_Deceleration_Max_index {
            get {
                return ResourceManager.GetString("ID_Deceleration_Max_index", resourceCulture);
            }
        }
        
        public static string ID_DecentralizedNotMotorIntegrated {
            get {
                return ResourceManager.GetString("ID_DecentralizedNotMotorIntegrated", resourceCulture);
            }
        }
        
        public static string ID_DefaultTransmissionName1 {
            get {
                return ResourceManager.GetString("ID_DefaultTransmissionName1", resourceCulture);
            }
        }
        
        public static string ID_DefaultTransmissionName2 {
            get {
                return ResourceManager.GetString("ID_DefaultTransmissionName2", resourceCulture);
            }
        }
        
        public static string ID_DefineAxisType {
            get {
                return ResourceManager.GetString("ID_DefineAxisType", resourceCulture);
            }
        }
        
        public static string ID_DeleteAxis {
            get {
                return ResourceManager.GetString("ID_DeleteAxis", resourceCulture);
            }
        }
        
        public static string ID_DeleteCable {
            get {
                return ResourceManager.GetString("ID_DeleteCable", resourceCulture);
            }
        }
        
        public static string ID_DeletedCableSolution {
            get {
                return ResourceManager.GetString("ID_DeletedCableSolution", resourceCulture);
            }
        }
        
        public static string ID_DeleteFrequencyConverter {
            get {
                return ResourceManager.GetString("ID_DeleteFrequencyConverter", resourceCulture);
            }
        }
        
        public static string ID_DeleteLine {
            get {
                return ResourceManager.GetString("ID_DeleteLine", resourceCulture);
            }
        }
        
        public static string ID_DeleteMotor {
            get {
                return ResourceManager.GetString("ID_DeleteMotor", resourceCulture);
            }
        }
    }
}
