#pragma warning disable

namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        public static string ID_MotionProfile_OtherType_LinearByJerk {
            get {
                return ResourceManager.GetString("ID_MotionProfile_OtherType_LinearByJerk", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_OtherType_LinearByTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_OtherType_LinearByTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_OtherType_None {
            get {
                return ResourceManager.GetString("ID_MotionProfile_OtherType_None", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_OtherTypes {
            get {
                return ResourceManager.GetString("ID_MotionProfile_OtherTypes", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseTime_Stepwise_Tooltip {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseTime_Stepwise_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseType {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseType", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseType_Holding {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseType_Holding", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseType_Motoring {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseType_Motoring", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseType_Set_all {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseType_Set_all", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseType_SetAll_Tooltip {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseType_SetAll_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PauseType_TorqueOff {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PauseType_TorqueOff", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PolarAngle {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PolarAngle", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_PolarDistance {
            get {
                return ResourceManager.GetString("ID_MotionProfile_PolarDistance", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Position {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Position", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_AdditionalHeader {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_AdditionalHeader", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_Direction {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_Direction", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_DirectionType_Pause {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_DirectionType_Pause", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_DirectionType_PauseType {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_DirectionType_PauseType", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_FrictionalTorque {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_FrictionalTorque", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_GravitationalTorque {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_GravitationalTorque", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_Header {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_Header", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_InertiaRatio {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_InertiaRatio", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_Load_MomentOfInertia {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_Load_MomentOfInertia", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_MechanicsLoadHeader {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_MechanicsLoadHeader", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_MotionProfileHeader {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_MotionProfileHeader", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_MotorHeader {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_MotorHeader", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_MotorLoadHeader {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_MotorLoadHeader", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_OpFreq {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_OpFreq", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_Overview_Header {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_Overview_Header", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_StaticDynamic_Electrical_Torque {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_StaticDynamic_Electrical_Torque", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_StaticDynamicTorque_Gearbox {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_StaticDynamicTorque_Gearbox", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_StaticDynamicTorque_Motor {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_StaticDynamicTorque_Motor", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_StaticTorque {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_StaticTorque", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_TableHeader_Description {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_TableHeader_Description", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_TableHeader_Movement {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_TableHeader_Movement", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_TableHeader_Symbol {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_TableHeader_Symbol", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_TableHeader_Unit {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_TableHeader_Unit", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_TotalMomentOfInertia {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_TotalMomentOfInertia", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Print_TransmissionHeader {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Print_TransmissionHeader", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_RoundingTime {
            get {
                return ResourceManager.GetString("ID_MotionProfile_RoundingTime", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_SpeedValidation_ErrorMessage {
            get {
                return ResourceManager.GetString("ID_MotionProfile_SpeedValidation_ErrorMessage", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Tooltip_Delete {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Tooltip_Delete", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Tooltip_Insert {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Tooltip_Insert", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Tooltip_Pin {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Tooltip_Pin", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Tooltip_Stepwise {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Tooltip_Stepwise", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Tooltip_Trapeze {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Tooltip_Trapeze", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Tooltip_Triangle {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Tooltip_Triangle", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_ValidationErrorTemplate {
            get {
                return ResourceManager.GetString("ID_MotionProfile_ValidationErrorTemplate", resourceCulture);
            }
        }
        
        public static string ID_MotionProfile_Velocity_TooltipText {
            get {
                return ResourceManager.GetString("ID_MotionProfile_Velocity_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_MotionProfileInvalidRange {
            get {
                return ResourceManager.GetString("ID_MotionProfileInvalidRange", resourceCulture);
            }
        }
        
        public static string ID_Motor {
            get {
                return ResourceManager.GetString("ID_Motor", resourceCulture);
            }
        }
        
        public static string ID_Motor_ConfigurationNotAvailable {
            get {
                return ResourceManager.GetString("ID_Motor_ConfigurationNotAvailable", resourceCulture);
            }
        }
        
        public static string ID_Motor_Encoder {
            get {
                return ResourceManager.GetString("ID_Motor_Encoder", resourceCulture);
            }
        }
        
        public static string ID_Motor_Frequency {
            get {
                return ResourceManager.GetString("ID_Motor_Frequency", resourceCulture);
            }
        }
        
        public static string ID_Motor_frequency_converter_combination_data {
            get {
                return ResourceManager.GetString("ID_Motor_frequency_converter_combination_data", resourceCulture);
            }
        }
        
        public static string ID_Motor_frequency_converter_combination_dimensioning {
            get {
                return ResourceManager.GetString("ID_Motor_frequency_converter_combination_dimensioning", resourceCulture);
            }
        }
        
        public static string ID_Motor_MaxForce {
            get {
                return ResourceManager.GetString("ID_Motor_MaxForce", resourceCulture);
            }
        }
        
        public static string ID_Motor_power {
            get {
                return ResourceManager.GetString("ID_Motor_power", resourceCulture);
            }
        }
        
        public static string ID_Motor_RatedForce {
            get {
                return ResourceManager.GetString("ID_Motor_RatedForce", resourceCulture);
            }
        }
        
        public static string ID_MotorCableTail {
            get {
                return ResourceManager.GetString("ID_MotorCableTail", resourceCulture);
            }
        }
        
        public static string ID_MotorCharacteristics {
            get {
                return ResourceManager.GetString("ID_MotorCharacteristics", resourceCulture);
            }
        }
        
        public static string ID_MotorConverterCombination {
            get {
                return ResourceManager.GetString("ID_MotorConverterCombination", resourceCulture);
            }
        }
        
        public static string ID_MotorCurvesTooltip {
            get {
                return ResourceManager.GetString("ID_MotorCurvesTooltip", resourceCulture);
            }
        }
        
        public static string ID_MotorCurvesTooltip_WithOptions {
            get {
                return ResourceManager.GetString("ID_MotorCurvesTooltip_WithOptions", resourceCulture);
            }
        }
        
        public static string ID_MotorDesiredSpeed {
            get {
                return ResourceManager.GetString("ID_MotorDesiredSpeed", resourceCulture);
            }
        }
        
        public static string ID_MotorDetail_ModifiedByConfigTooltipFormat {
            get {
                return ResourceManager.GetString("ID_MotorDetail_ModifiedByConfigTooltipFormat", resourceCulture);
            }
        }
        
        public static string ID_MotorDetails_InertiaRatio {
            get {
                return ResourceManager.GetString("ID_MotorDetails_InertiaRatio", resourceCulture);
            }
        }
        
        public static string ID_MotorDimensioning {
            get {
                return ResourceManager.GetString("ID_MotorDimensioning", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoder {
            get {
                return ResourceManager.GetString("ID_MotorEncoder", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderDriveCLiQ {
            get {
                return ResourceManager.GetString("ID_MotorEncoderDriveCLiQ", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderEnDat {
            get {
                return ResourceManager.GetString("ID_MotorEncoderEnDat", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderHTL {
            get {
                return ResourceManager.GetString("ID_MotorEncoderHTL", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderPreparedForMounting {
            get {
                return ResourceManager.GetString("ID_MotorEncoderPreparedForMounting", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderResolver {
            get {
                return ResourceManager.GetString("ID_MotorEncoderResolver", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderSinCos_1Vpp {
            get {
                return ResourceManager.GetString("ID_MotorEncoderSinCos_1Vpp", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderSinCos_1Vpp_Without_CD {
            get {
                return ResourceManager.GetString("ID_MotorEncoderSinCos_1Vpp_Without_CD", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderSSI {
            get {
                return ResourceManager.GetString("ID_MotorEncoderSSI", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderSSI_with_HTL_TTL {
            get {
                return ResourceManager.GetString("ID_MotorEncoderSSI_with_HTL_TTL", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderSSI_with_SinCos_1Vpp {
            get {
                return ResourceManager.GetString("ID_MotorEncoderSSI_with_SinCos_1Vpp", resourceCulture);
            }
        }
        
        public static string ID_MotorEncoderTTL {
            get {
                return ResourceManager.GetString("ID_MotorEncoderTTL", resourceCulture);
            }
        }
        
        public static string ID_MotorFCSuitability {
            get {
                return ResourceManager.GetString("ID_MotorFCSuitability", resourceCulture);
            }
        }
        
        public static string ID_MotorForceFromLoadCurve {
            get {
                return ResourceManager.GetString("ID_MotorForceFromLoadCurve", resourceCulture);
            }
        }
        
        public static string ID_MotorFrameSize {
            get {
                return ResourceManager.GetString("ID_MotorFrameSize", resourceCulture);
            }
        }
        
        public static string ID_MotorFreqConvCombination {
            get {
                return ResourceManager.GetString("ID_MotorFreqConvCombination", resourceCulture);
            }
        }
        
        public static string ID_MotorGearboxCombi {
            get {
                return ResourceManager.GetString("ID_MotorGearboxCombi", resourceCulture);
            }
        }
        
        public static string ID_MotorInertiaMismatch {
            get {
                return ResourceManager.GetString("ID_MotorInertiaMismatch", resourceCulture);
            }
        }
        
        public static string ID_MotoringPower {
            get {
                return ResourceManager.GetString("ID_MotoringPower", resourceCulture);
            }
        }
        
        public static string ID_MotorIntegrated {
            get {
                return ResourceManager.GetString("ID_MotorIntegrated", resourceCulture);
            }
        }
        
        public static string ID_MotorMaxTorque {
            get {
                return ResourceManager.GetString("ID_MotorMaxTorque", resourceCulture);
            }
        }
        
        public static string ID_MotorModule {
            get {
                return ResourceManager.GetString("ID_MotorModule", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_ConfigurationNotAvailable {
            get {
                return ResourceManager.GetString("ID_MotorModule_ConfigurationNotAvailable", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_Double {
            get {
                return ResourceManager.GetString("ID_MotorModule_Double", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_Double_Connection_Title {
            get {
                return ResourceManager.GetString("ID_MotorModule_Double_Connection_Title", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_Double_Msg_Full_Capacity {
            get {
                return ResourceManager.GetString("ID_MotorModule_Double_Msg_Full_Capacity", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_Double_Msg_Half_Capacity {
            get {
                return ResourceManager.GetString("ID_MotorModule_Double_Msg_Half_Capacity", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_FrequenciesHeader {
            get {
                return ResourceManager.GetString("ID_MotorModule_FrequenciesHeader", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_MinimumRequiredPulseFrequency {
            get {
                return ResourceManager.GetString("ID_MotorModule_MinimumRequiredPulseFrequency", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_MotorRatedCurrentCheckTooltip {
            get {
                return ResourceManager.GetString("ID_MotorModule_MotorRatedCurrentCheckTooltip", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_MotorStallCurrentCheckTooltip {
            get {
                return ResourceManager.GetString("ID_MotorModule_MotorStallCurrentCheckTooltip", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_Single {
            get {
                return ResourceManager.GetString("ID_MotorModule_Single", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_SuitabilityHeader {
            get {
                return ResourceManager.GetString("ID_MotorModule_SuitabilityHeader", resourceCulture);
            }
        }
        
        public static string ID_MotorModule_Utilization {
            get {
                return ResourceManager.GetString("ID_MotorModule_Utilization", resourceCulture);
            }
        }
        
        public static string ID_MotorMomentOfInertia {
            get {
                return ResourceManager.GetString("ID_MotorMomentOfInertia", resourceCulture);
            }
        }
        
        public static string ID_MotorOperatingPoints {
            get {
                return ResourceManager.GetString("ID_MotorOperatingPoints", resourceCulture);
            }
        }
        
        public static string ID_MotorOutput {
            get {
                return ResourceManager.GetString("ID_MotorOutput", resourceCulture);
            }
        }
        
        public static string ID_MotorProtection {
            get {
                return ResourceManager.GetString("ID_MotorProtection", resourceCulture);
            }
        }
        
        public static string ID_MotorRatedCurrent {
            get {
                return ResourceManager.GetString("ID_MotorRatedCurrent", resourceCulture);
            }
        }
        
        public static string ID_MotorSeries {
            get {
                return ResourceManager.GetString("ID_MotorSeries", resourceCulture);
            }
        }
        
        public static string ID_MotorSpeedAtBrakingActivation {
            get {
                return ResourceManager.GetString("ID_MotorSpeedAtBrakingActivation", resourceCulture);
            }
        }
        
        public static string ID_MotorStallCurrent {
            get {
                return ResourceManager.GetString("ID_MotorStallCurrent", resourceCulture);
            }
        }
        
        public static string ID_MotorSuitability {
            get {
                return ResourceManager.GetString("ID_MotorSuitability", resourceCulture);
            }
        }
        
        public static string ID_MotorTechnologyAsynchronous {
            get {
                return ResourceManager.GetString("ID_MotorTechnologyAsynchronous", resourceCulture);
            }
        }
        
        public static string ID_MotorTechnologyReluctance {
            get {
                return ResourceManager.GetString("ID_MotorTechnologyReluctance", resourceCulture);
            }
        }
        
        public static string ID_MotorTechnologySynchronous {
            get {
                return ResourceManager.GetString("ID_MotorTechnologySynchronous", resourceCulture);
            }
        }
        
        public static string ID_MotorTerminalVoltage {
            get {
                return ResourceManager.GetString("ID_MotorTerminalVoltage", resourceCulture);
            }
        }
        
        public static string ID_MotorThermically {
            get {
                return ResourceManager.GetString("ID_MotorThermically", resourceCulture);
            }
        }
        
        public static string ID_MotorTorqueFromLoadCurve {
            get {
                return ResourceManager.GetString("ID_MotorTorqueFromLoadCurve", resourceCulture);
            }
        }
        
        public static string ID_MotorType {
            get {
                return ResourceManager.GetString("ID_MotorType", resourceCulture);
            }
        }
        
        public static string ID_MotorUtilization {
            get {
                return ResourceManager.GetString("ID_MotorUtilization", resourceCulture);
            }
        }
        
        public static string ID_Mounting_Position {
            get {
                return ResourceManager.GetString("ID_Mounting_Position", resourceCulture);
            }
        }
        
        public static string ID_MountingFlangeM17 {
            get {
                return ResourceManager.GetString("ID_MountingFlangeM17", resourceCulture);
            }
        }
        
        public static string ID_MountingFlangeM17WithHighFreqClamp {
            get {
                return ResourceManager.GetString("ID_MountingFlangeM17WithHighFreqClamp", resourceCulture);
            }
        }
        
        public static string ID_Msg_InducedVoltageTooHigh {
            get {
                return ResourceManager.GetString("ID_Msg_InducedVoltageTooHigh", resourceCulture);
            }
        }
        
        public static string ID_Msg_OverloadInfo_Converter {
            get {
                return ResourceManager.GetString("ID_Msg_OverloadInfo_Converter", resourceCulture);
            }
        }
        
        public static string ID_Msg24VIncomplete {
            get {
                return ResourceManager.GetString("ID_Msg24VIncomplete", resourceCulture);
            }
        }
        
        public static string ID_Msg24VNotAllRelevantCablesSelected {
            get {
                return ResourceManager.GetString("ID_Msg24VNotAllRelevantCablesSelected", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkArrangementCanNotBeCalculatedError {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkArrangementCanNotBeCalculatedError", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkArrangementNoAttachedDevice {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkArrangementNoAttachedDevice", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkArrangementValidationError {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkArrangementValidationError", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkArrangementValidationTitle {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkArrangementValidationTitle", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkNonTimeDependentLoad {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkNonTimeDependentLoad", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkNonTimeDependentLoadTitle {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkNonTimeDependentLoadTitle", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkPowerValidationError {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkPowerValidationError", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkPowerValidationTitle {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkPowerValidationTitle", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutDCLinkPowerValidationWarning {
            get {
                return ResourceManager.GetString("ID_MsgAboutDCLinkPowerValidationWarning", resourceCulture);
            }
        }
        
        public static string ID_MsgAboutNewDefaultOptions4FreqConv {
            get {
                return ResourceManager.GetString("ID_MsgAboutNewDefaultOptions4FreqConv", resourceCulture);
            }
        }
        
        public static string ID_MsgBrakeNotConsideredAsSecondaryConsumer {
            get {
                return ResourceManager.GetString("ID_MsgBrakeNotConsideredAsSecondaryConsumer", resourceCulture);
            }
        }
        
        public static string ID_MsgBrakeSecondaryConsumer {
            get {
                return ResourceManager.GetString("ID_MsgBrakeSecondaryConsumer", resourceCulture);
            }
        }
        
        public static string ID_MsgBrakingResistorSuitability {
            get {
                return ResourceManager.GetString("ID_MsgBrakingResistorSuitability", resourceCulture);
            }
        }
        
        public static string ID_MsgCableConnectionsAreMissing {
            get {
                return ResourceManager.GetString("ID_MsgCableConnectionsAreMissing", resourceCulture);
            }
        }
        
        public static string ID_MsgCableMotorConnectionMismatch {
            get {
                return ResourceManager.GetString("ID_MsgCableMotorConnectionMismatch", resourceCulture);
            }
        }
        
        public static string ID_MsgCablesNotSuitable {
            get {
                return ResourceManager.GetString("ID_MsgCablesNotSuitable", resourceCulture);
            }
        }
        
        public static string ID_MsgCablesOverloaded {
            get {
                return ResourceManager.GetString("ID_MsgCablesOverloaded", resourceCulture);
            }
        }
        
        public static string ID_MsgCableValidationUnknown {
            get {
                return ResourceManager.GetString("ID_MsgCableValidationUnknown", resourceCulture);
            }
        }
        
        public static string ID_MsgDetailsTraversingDistance {
            get {
                return ResourceManager.GetString("ID_MsgDetailsTraversingDistance", resourceCulture);
            }
        }
        
        public static string ID_MsgDriveSystemNotCalculatable {
            get {
                return ResourceManager.GetString("ID_MsgDriveSystemNotCalculatable", resourceCulture);
            }
        }
        
        public static string ID_MsgDriveSystemProbablyOverloaded {
            get {
                return ResourceManager.GetString("ID_MsgDriveSystemProbablyOverloaded", resourceCulture);
            }
        }
        
        public static string ID_MsgDriveSystemUnknown {
            get {
                return ResourceManager.GetString("ID_MsgDriveSystemUnknown", resourceCulture);
            }
        }
        
        public static string ID_MsgEncoderNotConsideredAsSecondaryConsumer {
            get {
                return ResourceManager.GetString("ID_MsgEncoderNotConsideredAsSecondaryConsumer", resourceCulture);
            }
        }
        
        public static string ID_MsgEncoderSecondaryConsumer {
            get {
                return ResourceManager.GetString("ID_MsgEncoderSecondaryConsumer", resourceCulture);
            }
        }
        
        public static string ID_MsgError_MotorAllowsVPM {
            get {
                return ResourceManager.GetString("ID_MsgError_MotorAllowsVPM", resourceCulture);
            }
        }
        
        public static string ID_MsgError_VPMNotSupported {
            get {
                return ResourceManager.GetString("ID_MsgError_VPMNotSupported", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorAtexDriveTrain {
            get {
                return ResourceManager.GetString("ID_MsgErrorAtexDriveTrain", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrake_Deceleration_Exceeds_Limit {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrake_Deceleration_Exceeds_Limit", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrake_DecelerationOfPayload {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrake_DecelerationOfPayload", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrake_GravitationalTorque {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrake_GravitationalTorque", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeActivation {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeActivation", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeDelay {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrake_RotorSpeed_Exceeds_Limit_AtBrakeDelay", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrakingEnergy {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrakingEnergy", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrakingResistorIsNotSuitable {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrakingResistorIsNotSuitable", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorBrakingTorqueAtGearboxOutput {
            get {
                return ResourceManager.GetString("ID_MsgErrorBrakingTorqueAtGearboxOutput", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorDriveSystemDimensioning {
            get {
                return ResourceManager.GetString("ID_MsgErrorDriveSystemDimensioning", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorDriveSystemEnvironment {
            get {
                return ResourceManager.GetString("ID_MsgErrorDriveSystemEnvironment", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorDriveSystemLoad {
            get {
                return ResourceManager.GetString("ID_MsgErrorDriveSystemLoad", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorDriveSystemNotSelectedInPortfolio {
            get {
                return ResourceManager.GetString("ID_MsgErrorDriveSystemNotSelectedInPortfolio", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorDriveSystemOperatingConditions {
            get {
                return ResourceManager.GetString("ID_MsgErrorDriveSystemOperatingConditions", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorDriveSystemPortfolioSelection {
            get {
                return ResourceManager.GetString("ID_MsgErrorDriveSystemPortfolioSelection", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorFcDimensioning {
            get {
                return ResourceManager.GetString("ID_MsgErrorFcDimensioning", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorFcEnvironment {
            get {
                return ResourceManager.GetString("ID_MsgErrorFcEnvironment", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorFcMotor {
            get {
                return ResourceManager.GetString("ID_MsgErrorFcMotor", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorFcNotSelectedInPortfolio {
            get {
                return ResourceManager.GetString("ID_MsgErrorFcNotSelectedInPortfolio", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorFcPortfolioSelection {
            get {
                return ResourceManager.GetString("ID_MsgErrorFcPortfolioSelection", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorFreqConvCalculation {
            get {
                return ResourceManager.GetString("ID_MsgErrorFreqConvCalculation", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorGearboxEnvironment {
            get {
                return ResourceManager.GetString("ID_MsgErrorGearboxEnvironment", resourceCulture);
            }
        }
        
        public static string ID_MsgErrorMaxAdapterTorque {
            get {
                return ResourceManager.GetString("ID_MsgErrorMaxAdapterTorque", resourceCulture);
            }
        }
    }
}
