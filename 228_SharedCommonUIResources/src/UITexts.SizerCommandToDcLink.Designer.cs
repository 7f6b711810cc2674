namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        public static string Sizer_ID_Command_MultiToSingle {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_MultiToSingle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_RepairConfiguration {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_RepairConfiguration", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_ResetConsumerGroup {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_ResetConsumerGroup", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetAdditionalConsumption {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetAdditionalConsumption", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetCmcExportData {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetCmcExportData", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetConverterDimSpecs {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetConverterDimSpecs", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetConverterRequiredMaxCurrent {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetConverterRequiredMaxCurrent", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetConverterRequiredMaxPower {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetConverterRequiredMaxPower", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetConverterRequiredMeanPower {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetConverterRequiredMeanPower", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetConverterRequiredRmsCurrent {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetConverterRequiredRmsCurrent", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetConverterSimpleLoad {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetConverterSimpleLoad", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetRampUpUiSettings {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetRampUpUiSettings", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Command_SetRampUpUserInput {
            get {
                return ResourceManager.GetString("Sizer_ID_Command_SetRampUpUserInput", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ConfigurationEngine_Repair {
            get {
                return ResourceManager.GetString("Sizer_ID_ConfigurationEngine_Repair", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ConfiguredArticles {
            get {
                return ResourceManager.GetString("Sizer_ID_ConfiguredArticles", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ConsiderRampDownInDcLinkPowerCalculation {
            get {
                return ResourceManager.GetString("Sizer_ID_ConsiderRampDownInDcLinkPowerCalculation", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ConsiderRampUpInDcLinkPowerCalculation {
            get {
                return ResourceManager.GetString("Sizer_ID_ConsiderRampUpInDcLinkPowerCalculation", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Consumption {
            get {
                return ResourceManager.GetString("Sizer_ID_Consumption", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_AI_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_AI_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_AO_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_AO_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_CUA_Error_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_CUA_Error_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_DI_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_DI_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_DIDO_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_DIDO_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_DO_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_DO_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_DriveObjectIsOutOfScope_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_DriveObjectIsOutOfScope_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_Error_CUA_Msg {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_Error_CUA_Msg", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_Error_UnsuitableDriveObject_Msg {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_Error_UnsuitableDriveObject_Msg", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_FDI_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_FDI_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_FDO_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_FDO_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_Group_Combi {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_Group_Combi", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnit_Missing_FC_MM_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnit_Missing_FC_MM_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ControlUnitCompatibility_Suitability_Description {
            get {
                return ResourceManager.GetString("Sizer_ID_ControlUnitCompatibility_Suitability_Description", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Combi_Derating_Tooltip_AmbientConditions {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Combi_Derating_Tooltip_AmbientConditions", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Combi_Derating_Tooltip_Spindle_Header {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Combi_Derating_Tooltip_Spindle_Header", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Combi_Derating_Tooltip_Startline {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Combi_Derating_Tooltip_Startline", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_AmbientConditions {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_AmbientConditions", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_IGBT {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_IGBT", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_LineVoltage {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_LineVoltage", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_LowOutputFrequencies {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_LowOutputFrequencies", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_ParallelConnection {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_ParallelConnection", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_Power_Derated {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_Power_Derated", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_Power_Uprated {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_Power_Uprated", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_PulseFrequency {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_PulseFrequency", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Derating_Tooltip_Startline {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Derating_Tooltip_Startline", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Validation_DeratingFactorZero_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Validation_DeratingFactorZero_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Converter_Validation_DeratingFactorZero_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_Converter_Validation_DeratingFactorZero_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ConverterCurrent {
            get {
                return ResourceManager.GetString("Sizer_ID_ConverterCurrent", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Counter_torque_at_motor_shaft {
            get {
                return ResourceManager.GetString("Sizer_ID_Counter_torque_at_motor_shaft", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CounterTorque {
            get {
                return ResourceManager.GetString("Sizer_ID_CounterTorque", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CrownWheelStress {
            get {
                return ResourceManager.GetString("Sizer_ID_CrownWheelStress", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Csm {
            get {
                return ResourceManager.GetString("Sizer_ID_Csm", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CsmLimitsModule {
            get {
                return ResourceManager.GetString("Sizer_ID_CsmLimitsModule", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CsmOutputCurrent {
            get {
                return ResourceManager.GetString("Sizer_ID_CsmOutputCurrent", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Csms {
            get {
                return ResourceManager.GetString("Sizer_ID_Csms", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_828DCombi_MaxDQHubCountExceeded_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_828DCombi_MaxDQHubCountExceeded_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_AssignmentMissingForCPUAssignment {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_AssignmentMissingForCPUAssignment", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_CombiExpansionPulseFrequencyLimitErrorRule_Details {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_CombiExpansionPulseFrequencyLimitErrorRule_Details", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_CombiExpansionPulseFrequencyLimitErrorRule_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_CombiExpansionPulseFrequencyLimitErrorRule_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_CombiNonCompatiblePerformanceError_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_CombiNonCompatiblePerformanceError_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_CombiNonCompatiblePerformanceError_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_CombiNonCompatiblePerformanceError_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_CombiNotSupportedMessage {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_CombiNotSupportedMessage", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_CombiNotSupportedTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_CombiNotSupportedTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_ControlMethod_Vector_FW64 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_ControlMethod_Vector_FW64", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_HighPerformanceAxisPerCU_Description {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_HighPerformanceAxisPerCU_Description", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Details {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Details", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Details_WithNumber {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Details_WithNumber", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_HighPerformanceAxisPerCUErrorRule_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Expert_500_2000 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Expert_500_2000", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_High_62_62 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_High_62_62", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Low_250 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Low_250", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Medium_125_125 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Medium_125_125", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Medium_250_1000 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Medium_250_1000", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Xlow_250_250 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Xlow_250_250", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Xlow_400 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Xlow_400", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Xlow_400_1600 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Xlow_400_1600", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Xlow_500_2000 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Xlow_500_2000", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Performance_Xxlow_500_4000 {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Performance_Xxlow_500_4000", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_PulseFrequencyValidationError {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_PulseFrequencyValidationError", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Suitability_CombiNotSupported {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Suitability_CombiNotSupported", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Suitability_CoupledDrivesCountLimit {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Suitability_CoupledDrivesCountLimit", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Suitability_GantryUnsupportedAxisType {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Suitability_GantryUnsupportedAxisType", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Suitability_MaxDQHubCountOnCombiExceeded {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Suitability_MaxDQHubCountOnCombiExceeded", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport_Rule_Description {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport_Rule_Description", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport_Rule_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport_Rule_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_CurrentCarryingCapacity_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_CurrentCarryingCapacity_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DatasheetLink_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DatasheetLink_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DC {
            get {
                return ResourceManager.GetString("Sizer_ID_DC", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_24vConsumersCannotBeShown {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_24vConsumersCannotBeShown", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DCLink_Arrangement_Delete_Reinforces_Bridges_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DCLink_Arrangement_Delete_Reinforces_Bridges_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_Arrangement_Enable_Mean_Braking_Power_Check {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_Arrangement_Enable_Mean_Braking_Power_Check", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_Arrangement_Enable_Mean_Braking_Power_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_Arrangement_Enable_Mean_Braking_Power_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DCLink_Arrangement_Order_AddNewCsm {
            get {
                return ResourceManager.GetString("Sizer_ID_DCLink_Arrangement_Order_AddNewCsm", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DCLink_Arrangement_Order_AddNewCsm_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DCLink_Arrangement_Order_AddNewCsm_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DCLink_Arrangement_Order_DeleteCsm_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DCLink_Arrangement_Order_DeleteCsm_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DCLink_Arrangement_Order_Reinforces_Bridges_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DCLink_Arrangement_Order_Reinforces_Bridges_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_BrakingModule_Incompatible_Devices_Rule_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_BrakingModule_Incompatible_Devices_Rule_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_Delete24V {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_Delete24V", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_Edit24VBridge {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_Edit24VBridge", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_Generate24V {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_Generate24V", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_Generate24VWarning {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_Generate24VWarning", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_Generate24VWarning_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_Generate24VWarning_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_GroupName {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_GroupName", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_GroupName_WithSupplierName {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_GroupName_WithSupplierName", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_InsertTerminalAdapter {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_InsertTerminalAdapter", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_NoConsumerGroups {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_NoConsumerGroups", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_RemoveTerminalAdapter {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_RemoveTerminalAdapter", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24V_TerminalAdapterCountInConsumerGroups {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24V_TerminalAdapterCountInConsumerGroups", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24VTerminalAdapter_OnTheLeft {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24VTerminalAdapter_OnTheLeft", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24VTerminalAdapter_OnTheRight {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24VTerminalAdapter_OnTheRight", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLink24VTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLink24VTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLinkCapacitanceSuitability_DcLinkCapacitance {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLinkCapacitanceSuitability_DcLinkCapacitance", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLinkCapacitanceSuitability_RequiredCapacitance {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLinkCapacitanceSuitability_RequiredCapacitance", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_DcLinkCapacitanceSuitability_SelectedCapacitorModules {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_DcLinkCapacitanceSuitability_SelectedCapacitorModules", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_ExchangeTerminalAdapter {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_ExchangeTerminalAdapter", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink_ExchangeTerminalAdapter_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink_ExchangeTerminalAdapter_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DCLink_Power_MeanPowerFactor_LabelText {
            get {
                return ResourceManager.GetString("Sizer_ID_DCLink_Power_MeanPowerFactor_LabelText", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DCLink_ResetConfiguration_Button_ToolTip {
            get {
                return ResourceManager.GetString("Sizer_ID_DCLink_ResetConfiguration_Button_ToolTip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24V_Busbar_Exceeds_Limit {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24V_Busbar_Exceeds_Limit", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24V_ResetMessage {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24V_ResetMessage", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24V_ResetMessage_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24V_ResetMessage_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24V_Suitability_Header {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24V_Suitability_Header", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_Adapter {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_Adapter", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_MultipleAdaptersInConsumerGroupMessage {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_MultipleAdaptersInConsumerGroupMessage", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_QuantitySuitabilityTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_QuantitySuitabilityTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_RequiredQuantityMessage {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_RequiredQuantityMessage", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_ValidationTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_ValidationTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorConfigured {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorConfigured", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorNotConfigured {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorNotConfigured", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorWarning {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorWarning", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorWarningTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLink24VTerminalAdapters_WithoutConnectorWarningTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_ExcessCapacitorModules_ErrorMsg {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_ExcessCapacitorModules_ErrorMsg", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_ExcessCapacitorModules_ErrorTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_ExcessCapacitorModules_ErrorTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_IncompatibleLineModule_ErrorMsg {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_IncompatibleLineModule_ErrorMsg", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_IncompatibleLineModule_ErrorTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_IncompatibleLineModule_ErrorTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_IncompatibleMotorModule_ErrorMsg {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_IncompatibleMotorModule_ErrorMsg", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_IncompatibleMotorModule_ErrorTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_IncompatibleMotorModule_ErrorTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_Suitability {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_Suitability", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DcLinkCapacitance_Suitability_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DcLinkCapacitance_Suitability_Tooltip", resourceCulture);
            }
        }
    }
}
