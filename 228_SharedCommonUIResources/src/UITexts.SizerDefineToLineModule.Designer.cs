namespace Shared.Common.UI.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class UITexts {
        
        public static string Sizer_ID_Define_Simple_Load {
            get {
                return ResourceManager.GetString("Sizer_ID_Define_Simple_Load", resourceCulture);
            }
        }

        public static string Sizer_ID_Delete_Clearance_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_Delete_Clearance_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DeratedIconTooltip_CPU {
            get {
                return ResourceManager.GetString("Sizer_ID_DeratedIconTooltip_CPU", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DeratedIconTooltip_Full {
            get {
                return ResourceManager.GetString("Sizer_ID_DeratedIconTooltip_Full", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_Inertia_External {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_Inertia_External", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_Inertia_External_geared {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_Inertia_External_geared", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_Inertia_Internal {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_Inertia_Internal", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_MaxInfeedPowerRampDown {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_MaxInfeedPowerRampDown", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_MaxInfeedPowerRampUp {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_MaxInfeedPowerRampUp", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_MaxMotorPowerRampDown {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_MaxMotorPowerRampDown", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_MaxMotorPowerRampUp {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_MaxMotorPowerRampUp", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_Speed_Max {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_Speed_Max", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_Time_RampDown {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_Time_RampDown", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Descr_Time_RampUp {
            get {
                return ResourceManager.GetString("Sizer_ID_Descr_Time_RampUp", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DeviceButton_DeleteTooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DeviceButton_DeleteTooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DeviceButton_EditTooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DeviceButton_EditTooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DeviceButton_SettingsTooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_DeviceButton_SettingsTooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DialogHeader4RepairConfig {
            get {
                return ResourceManager.GetString("Sizer_ID_DialogHeader4RepairConfig", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DqButton_CmcExport {
            get {
                return ResourceManager.GetString("Sizer_ID_DqButton_CmcExport", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_ChassisLineModuleTarget_Suitability {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_ChassisLineModuleTarget_Suitability", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Combi_Slot_Feed1 {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Combi_Slot_Feed1", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Combi_Slot_Feed2 {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Combi_Slot_Feed2", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Combi_Slot_Feed3 {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Combi_Slot_Feed3", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Combi_Slot_Spindle {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Combi_Slot_Spindle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_DeviceType_CMB {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_DeviceType_CMB", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_DeviceType_CMB_Full {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_DeviceType_CMB_Full", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_DeviceType_PMB {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_DeviceType_PMB", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_DeviceType_PMB_Full {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_DeviceType_PMB_Full", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Printing_Status {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Printing_Status", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Rules_LongEffectiveLength {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Rules_LongEffectiveLength", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Rules_ManualReroutingSupported {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Rules_ManualReroutingSupported", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Rules_ParallelLineModule_Wiring {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Rules_ParallelLineModule_Wiring", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_SamplingTimesPerLine_Suitability {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_SamplingTimesPerLine_Suitability", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCLiQ_Suitability_MaxAxisCount_WithCua {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCLiQ_Suitability_MaxAxisCount_WithCua", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_Topology_CannotBeShown {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_Topology_CannotBeShown", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliq_VSM_Position_Suitability {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliq_VSM_Position_Suitability", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationErrorMessage_ManualReroutingNotSupported {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationErrorMessage_ManualReroutingNotSupported", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationErrorMessage_ParallelLineModule_Wiring {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationErrorMessage_ParallelLineModule_Wiring", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationMessage_ConflictWithPredefined {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationMessage_ConflictWithPredefined", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationMessage_Incompatible_Sampling_Times {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationMessage_Incompatible_Sampling_Times", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationMessage_LongEffectiveLength {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationMessage_LongEffectiveLength", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationMessage_WrongChassisLmTarget {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationMessage_WrongChassisLmTarget", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationMessage_WrongSingleAxisVsmTarget {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationMessage_WrongSingleAxisVsmTarget", resourceCulture);
            }
        }
        
        public static string Sizer_ID_DriveCliqValidationMessage_WrongVsmTarget {
            get {
                return ResourceManager.GetString("Sizer_ID_DriveCliqValidationMessage_WrongVsmTarget", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Edit_Clearance_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_Edit_Clearance_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Efficiency {
            get {
                return ResourceManager.GetString("Sizer_ID_Efficiency", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ElectricalData {
            get {
                return ResourceManager.GetString("Sizer_ID_ElectricalData", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Error_CmcExport_Caption {
            get {
                return ResourceManager.GetString("Sizer_ID_Error_CmcExport_Caption", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Error_CmcExport_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_Error_CmcExport_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Error_Product_Migration {
            get {
                return ResourceManager.GetString("Sizer_ID_Error_Product_Migration", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Error_Product_Migration_BasetypeOptionsChanged {
            get {
                return ResourceManager.GetString("Sizer_ID_Error_Product_Migration_BasetypeOptionsChanged", resourceCulture);
            }
        }
        
        public static string Sizer_ID_ErrorCabinetOptionSmc {
            get {
                return ResourceManager.GetString("Sizer_ID_ErrorCabinetOptionSmc", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Failed {
            get {
                return ResourceManager.GetString("Sizer_ID_Failed", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FC_Overload_Warning {
            get {
                return ResourceManager.GetString("Sizer_ID_FC_Overload_Warning", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrameType {
            get {
                return ResourceManager.GetString("Sizer_ID_FrameType", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FreqConv_Configuration {
            get {
                return ResourceManager.GetString("Sizer_ID_FreqConv_Configuration", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FreqConv_Installation {
            get {
                return ResourceManager.GetString("Sizer_ID_FreqConv_Installation", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FreqConv_Move_Axis_To_MultiAxis_Group {
            get {
                return ResourceManager.GetString("Sizer_ID_FreqConv_Move_Axis_To_MultiAxis_Group", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FreqConv_Move_Axis_To_MultiAxis_Group_Info_Icon_Text {
            get {
                return ResourceManager.GetString("Sizer_ID_FreqConv_Move_Axis_To_MultiAxis_Group_Info_Icon_Text", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FreqConv_Move_Axis_To_MultiAxis_Group_Popup_Text {
            get {
                return ResourceManager.GetString("Sizer_ID_FreqConv_Move_Axis_To_MultiAxis_Group_Popup_Text", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FreqConv_Validation_Installation_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_FreqConv_Validation_Installation_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FreqConv_Validation_Installation_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_FreqConv_Validation_Installation_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrequencyLimitations {
            get {
                return ResourceManager.GetString("Sizer_ID_FrequencyLimitations", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrequencyLimitations_CurrentControllerCycleClock {
            get {
                return ResourceManager.GetString("Sizer_ID_FrequencyLimitations_CurrentControllerCycleClock", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrequencyLimitations_OutputFrequencyAtMaxSpeed {
            get {
                return ResourceManager.GetString("Sizer_ID_FrequencyLimitations_OutputFrequencyAtMaxSpeed", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_FrequencyLimitationsRule_CurrentControllerCycleClock_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_FrequencyLimitationsRule_OutputFrequencyAtMaxSpeed_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry_AdditionalLoadError_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_AdditionalLoadError_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry_AdditionalLoadError_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_AdditionalLoadError_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry_EncoderError_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_EncoderError_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry_EncoderError_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_EncoderError_Title", resourceCulture);
            }
        }

        public static string Sizer_ID_Gantry_Following_Axis {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_Following_Axis", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry_Leading_Axis {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_Leading_Axis", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry_OtherMotorError_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_OtherMotorError_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gantry_OtherMotorError_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_Gantry_OtherMotorError_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_GantryConverterEqualOrderNumbers_Warning_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_GantryMotorEqualOrderNumbers_Warning_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Gearbox {
            get {
                return ResourceManager.GetString("Sizer_ID_Gearbox", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearboxOutputDirection {
            get {
                return ResourceManager.GetString("Sizer_ID_GearboxOutputDirection", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearboxOutputDirection_Angled {
            get {
                return ResourceManager.GetString("Sizer_ID_GearboxOutputDirection_Angled", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearboxOutputDirection_Axial {
            get {
                return ResourceManager.GetString("Sizer_ID_GearboxOutputDirection_Axial", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearboxPlanetaryCategory {
            get {
                return ResourceManager.GetString("Sizer_ID_GearboxPlanetaryCategory", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearboxPlanetaryCategory_BalancedLine {
            get {
                return ResourceManager.GetString("Sizer_ID_GearboxPlanetaryCategory_BalancedLine", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearboxPlanetaryCategory_Eco {
            get {
                return ResourceManager.GetString("Sizer_ID_GearboxPlanetaryCategory_Eco", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearboxPlanetaryCategory_Precision {
            get {
                return ResourceManager.GetString("Sizer_ID_GearboxPlanetaryCategory_Precision", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearBoxRating_EnduranceStrength {
            get {
                return ResourceManager.GetString("Sizer_ID_GearBoxRating_EnduranceStrength", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearBoxRating_FatigueStrength {
            get {
                return ResourceManager.GetString("Sizer_ID_GearBoxRating_FatigueStrength", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearBoxRatingBy {
            get {
                return ResourceManager.GetString("Sizer_ID_GearBoxRatingBy", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GearBoxRatingToolTipText {
            get {
                return ResourceManager.GetString("Sizer_ID_GearBoxRatingToolTipText", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Group_Name {
            get {
                return ResourceManager.GetString("Sizer_ID_Group_Name", resourceCulture);
            }
        }
        
        public static string Sizer_ID_GroupDriveCableLengthHint {
            get {
                return ResourceManager.GetString("Sizer_ID_GroupDriveCableLengthHint", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Hint_ValueMustBeGreaterZero {
            get {
                return ResourceManager.GetString("Sizer_ID_Hint_ValueMustBeGreaterZero", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Hint_ValueMustNotBeEmpty {
            get {
                return ResourceManager.GetString("Sizer_ID_Hint_ValueMustNotBeEmpty", resourceCulture);
            }
        }
        
        public static string Sizer_ID_HintIncompleteMotorData {
            get {
                return ResourceManager.GetString("Sizer_ID_HintIncompleteMotorData", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IGBT_LowOutputFreq_Combi_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_IGBT_LowOutputFreq_Combi_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IGBT_LowOutputFreq_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_IGBT_LowOutputFreq_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IGBT_LowOutputFreq_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_IGBT_LowOutputFreq_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IGBT_ServiceLife_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_IGBT_ServiceLife_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IGBT_ServiceLife_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_IGBT_ServiceLife_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IncompatibleConverterError_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_IncompatibleConverterError_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IncompatibleConverterErrorRule_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_IncompatibleConverterErrorRule_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IncompatibleConverterErrorRule_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_IncompatibleConverterErrorRule_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Inertia_Tool_or_Piece {
            get {
                return ResourceManager.GetString("Sizer_ID_Inertia_Tool_or_Piece", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InfeedPowerLimitation {
            get {
                return ResourceManager.GetString("Sizer_ID_InfeedPowerLimitation", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Inputs {
            get {
                return ResourceManager.GetString("Sizer_ID_Inputs", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Inputs_as {
            get {
                return ResourceManager.GetString("Sizer_ID_Inputs_as", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InputSpeed_Adapter {
            get {
                return ResourceManager.GetString("Sizer_ID_InputSpeed_Adapter", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InputSpeed_Braking {
            get {
                return ResourceManager.GetString("Sizer_ID_InputSpeed_Braking", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InputSpeed_Gearbox {
            get {
                return ResourceManager.GetString("Sizer_ID_InputSpeed_Gearbox", resourceCulture);
            }
        }
        
        public static string Sizer_ID_Insert_Clearance_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_Insert_Clearance_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InsufficientDcLinkCapacitance_ErrorMsg {
            get {
                return ResourceManager.GetString("Sizer_ID_InsufficientDcLinkCapacitance_ErrorMsg", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InsufficientDcLinkCapacitance_ErrorTitle {
            get {
                return ResourceManager.GetString("Sizer_ID_InsufficientDcLinkCapacitance_ErrorTitle", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IntegratedConverter {
            get {
                return ResourceManager.GetString("Sizer_ID_IntegratedConverter", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IntegratedMotor {
            get {
                return ResourceManager.GetString("Sizer_ID_IntegratedMotor", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InvalidELines {
            get {
                return ResourceManager.GetString("Sizer_ID_InvalidELines", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InvalidShortOptions {
            get {
                return ResourceManager.GetString("Sizer_ID_InvalidShortOptions", resourceCulture);
            }
        }
        
        public static string Sizer_ID_InvalidSiemensOrderNumber {
            get {
                return ResourceManager.GetString("Sizer_ID_InvalidSiemensOrderNumber", resourceCulture);
            }
        }
        
        public static string Sizer_ID_IsSiemens {
            get {
                return ResourceManager.GetString("Sizer_ID_IsSiemens", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_AllAxesAreAssigned {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_AllAxesAreAssigned", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_ApplicationRequirementsHeader {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_ApplicationRequirementsHeader", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_AvailableCombies_Header {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_AvailableCombies_Header", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_AvailableCombis_Header {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_AvailableCombis_Header", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_AxisValidation_Header {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_AxisValidation_Header", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_EditCombiSystem_Button {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_EditCombiSystem_Button", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Empty {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Empty", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Expansion1_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Expansion1_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Expansion2_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Expansion2_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Feed1_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Feed1_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Feed2_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Feed2_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Feed3_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Feed3_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_NoCombiSelected_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_NoCombiSelected_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Optimize_Button {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Optimize_Button", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Optimize_Tooltip {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Optimize_Tooltip", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_PowerModule {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_PowerModule", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_RatedCurrent_Expansion_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_RatedCurrent_Expansion_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_RatedCurrent_Expansion_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_RatedCurrent_Expansion_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_RatedCurrents {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_RatedCurrents", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_SelectCombi_Button {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_SelectCombi_Button", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_SelectedBaseTypeView_Header {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_SelectedBaseTypeView_Header", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Selection {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Selection", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_Spindle_Label {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_Spindle_Label", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_TypeOfConstruction_Expansion_Message {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_TypeOfConstruction_Expansion_Message", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_TypeOfConstruction_Expansion_Title {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_TypeOfConstruction_Expansion_Title", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Combi_UnassignedAxes {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Combi_UnassignedAxes", resourceCulture);
            }
        }
        
        public static string Sizer_ID_LineModule_Configuration {
            get {
                return ResourceManager.GetString("Sizer_ID_LineModule_Configuration", resourceCulture);
            }
        }
    }
}
