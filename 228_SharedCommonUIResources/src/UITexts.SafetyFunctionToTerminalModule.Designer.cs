namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        public static string ID_SafetyFunction_SSM {
            get {
                return ResourceManager.GetString("ID_SafetyFunction_SSM", resourceCulture);
            }
        }
        
        public static string ID_SafetyFunction_STO {
            get {
                return ResourceManager.GetString("ID_SafetyFunction_STO", resourceCulture);
            }
        }
        
        public static string ID_SafetyFurtherInformations {
            get {
                return ResourceManager.GetString("ID_SafetyFurtherInformations", resourceCulture);
            }
        }
        
        public static string ID_SafetyInfo {
            get {
                return ResourceManager.GetString("ID_SafetyInfo", resourceCulture);
            }
        }
        
        public static string ID_SafetyIntegrated {
            get {
                return ResourceManager.GetString("ID_SafetyIntegrated", resourceCulture);
            }
        }
        
        public static string ID_SafetyMonitorMotion {
            get {
                return ResourceManager.GetString("ID_SafetyMonitorMotion", resourceCulture);
            }
        }
        
        public static string ID_SafetyMonitorPosition {
            get {
                return ResourceManager.GetString("ID_SafetyMonitorPosition", resourceCulture);
            }
        }
        
        public static string ID_SafetyRequiredSafetyIntegrityLevel {
            get {
                return ResourceManager.GetString("ID_SafetyRequiredSafetyIntegrityLevel", resourceCulture);
            }
        }
        
        public static string ID_SafetyStop {
            get {
                return ResourceManager.GetString("ID_SafetyStop", resourceCulture);
            }
        }
        
        public static string ID_SafetyTemperature {
            get {
                return ResourceManager.GetString("ID_SafetyTemperature", resourceCulture);
            }
        }
        
        public static string ID_SafetyUndesirableRestart {
            get {
                return ResourceManager.GetString("ID_SafetyUndesirableRestart", resourceCulture);
            }
        }
        
        public static string ID_Search {
            get {
                return ResourceManager.GetString("ID_Search", resourceCulture);
            }
        }
        
        public static string ID_Search_Alternative_Available {
            get {
                return ResourceManager.GetString("ID_Search_Alternative_Available", resourceCulture);
            }
        }
        
        public static string ID_Search_Available {
            get {
                return ResourceManager.GetString("ID_Search_Available", resourceCulture);
            }
        }
        
        public static string ID_Search_Description {
            get {
                return ResourceManager.GetString("ID_Search_Description", resourceCulture);
            }
        }
        
        public static string ID_Search_Description_GearBox {
            get {
                return ResourceManager.GetString("ID_Search_Description_GearBox", resourceCulture);
            }
        }
        
        public static string ID_Search_Description_Hint_For_PlainText {
            get {
                return ResourceManager.GetString("ID_Search_Description_Hint_For_PlainText", resourceCulture);
            }
        }
        
        public static string ID_Search_Description_Motor {
            get {
                return ResourceManager.GetString("ID_Search_Description_Motor", resourceCulture);
            }
        }
        
        public static string ID_Search_Example {
            get {
                return ResourceManager.GetString("ID_Search_Example", resourceCulture);
            }
        }
        
        public static string ID_Search_Example_GearBox {
            get {
                return ResourceManager.GetString("ID_Search_Example_GearBox", resourceCulture);
            }
        }
        
        public static string ID_Search_Example_Motor {
            get {
                return ResourceManager.GetString("ID_Search_Example_Motor", resourceCulture);
            }
        }
        
        public static string ID_Search_InvalidInput {
            get {
                return ResourceManager.GetString("ID_Search_InvalidInput", resourceCulture);
            }
        }
        
        public static string ID_Search_InvalidInput_GearBox {
            get {
                return ResourceManager.GetString("ID_Search_InvalidInput_GearBox", resourceCulture);
            }
        }
        
        public static string ID_Search_InvalidInput_Motor {
            get {
                return ResourceManager.GetString("ID_Search_InvalidInput_Motor", resourceCulture);
            }
        }
        
        public static string ID_Search_NotAvailable {
            get {
                return ResourceManager.GetString("ID_Search_NotAvailable", resourceCulture);
            }
        }
        
        public static string ID_Search_OpenDialog {
            get {
                return ResourceManager.GetString("ID_Search_OpenDialog", resourceCulture);
            }
        }
        
        public static string ID_Search_Searching {
            get {
                return ResourceManager.GetString("ID_Search_Searching", resourceCulture);
            }
        }
        
        public static string ID_Search_Title {
            get {
                return ResourceManager.GetString("ID_Search_Title", resourceCulture);
            }
        }
        
        public static string ID_Secondary_section_type {
            get {
                return ResourceManager.GetString("ID_Secondary_section_type", resourceCulture);
            }
        }
        
        public static string ID_SecondaryConsumers {
            get {
                return ResourceManager.GetString("ID_SecondaryConsumers", resourceCulture);
            }
        }
        
        public static string ID_SecondarySectionConfigurationStandard {
            get {
                return ResourceManager.GetString("ID_SecondarySectionConfigurationStandard", resourceCulture);
            }
        }
        
        public static string ID_SecondarySectionConfigurationStandardWithExtension {
            get {
                return ResourceManager.GetString("ID_SecondarySectionConfigurationStandardWithExtension", resourceCulture);
            }
        }
        
        public static string ID_SecondExtensionCable {
            get {
                return ResourceManager.GetString("ID_SecondExtensionCable", resourceCulture);
            }
        }
        
        public static string ID_SecondExtensionCable_Abbr {
            get {
                return ResourceManager.GetString("ID_SecondExtensionCable_Abbr", resourceCulture);
            }
        }
        
        public static string ID_Seconds {
            get {
                return ResourceManager.GetString("ID_Seconds", resourceCulture);
            }
        }
        
        public static string ID_SelectConfiguration {
            get {
                return ResourceManager.GetString("ID_SelectConfiguration", resourceCulture);
            }
        }
        
        public static string ID_SelectDevicesAndPorts {
            get {
                return ResourceManager.GetString("ID_SelectDevicesAndPorts", resourceCulture);
            }
        }
        
        public static string ID_SelectedCable_Format {
            get {
                return ResourceManager.GetString("ID_SelectedCable_Format", resourceCulture);
            }
        }
        
        public static string ID_SelectedCableTooltip_Format {
            get {
                return ResourceManager.GetString("ID_SelectedCableTooltip_Format", resourceCulture);
            }
        }
        
        public static string ID_SelectedFeatures {
            get {
                return ResourceManager.GetString("ID_SelectedFeatures", resourceCulture);
            }
        }
        
        public static string ID_SelectedFreqConv {
            get {
                return ResourceManager.GetString("ID_SelectedFreqConv", resourceCulture);
            }
        }
        
        public static string ID_SelectedFreqConverter {
            get {
                return ResourceManager.GetString("ID_SelectedFreqConverter", resourceCulture);
            }
        }
        
        public static string ID_SelectedFrequencyConverterForMotor {
            get {
                return ResourceManager.GetString("ID_SelectedFrequencyConverterForMotor", resourceCulture);
            }
        }
        
        public static string ID_SelectedGearedMotor {
            get {
                return ResourceManager.GetString("ID_SelectedGearedMotor", resourceCulture);
            }
        }
        
        public static string ID_SelectedLineModule {
            get {
                return ResourceManager.GetString("ID_SelectedLineModule", resourceCulture);
            }
        }
        
        public static string ID_SelectedMotor {
            get {
                return ResourceManager.GetString("ID_SelectedMotor", resourceCulture);
            }
        }
        
        public static string ID_SelectedMotorModule {
            get {
                return ResourceManager.GetString("ID_SelectedMotorModule", resourceCulture);
            }
        }
        
        public static string ID_SelectFrequencyConverter {
            get {
                return ResourceManager.GetString("ID_SelectFrequencyConverter", resourceCulture);
            }
        }
        
        public static string ID_SelectLineModule {
            get {
                return ResourceManager.GetString("ID_SelectLineModule", resourceCulture);
            }
        }
        
        public static string ID_SelectMechanicalSystem {
            get {
                return ResourceManager.GetString("ID_SelectMechanicalSystem", resourceCulture);
            }
        }
        
        public static string ID_SelectMotor {
            get {
                return ResourceManager.GetString("ID_SelectMotor", resourceCulture);
            }
        }
        
        public static string ID_SelectMotorModule {
            get {
                return ResourceManager.GetString("ID_SelectMotorModule", resourceCulture);
            }
        }
        
        public static string ID_SelfCooling {
            get {
                return ResourceManager.GetString("ID_SelfCooling", resourceCulture);
            }
        }
        
        public static string ID_SelfVentilation {
            get {
                return ResourceManager.GetString("ID_SelfVentilation", resourceCulture);
            }
        }
        
        public static string ID_SensorModule {
            get {
                return ResourceManager.GetString("ID_SensorModule", resourceCulture);
            }
        }
        
        public static string ID_ServiceFactorSimogearAtex1And21 {
            get {
                return ResourceManager.GetString("ID_ServiceFactorSimogearAtex1And21", resourceCulture);
            }
        }
        
        public static string ID_SetDriveSystemAndOptions {
            get {
                return ResourceManager.GetString("ID_SetDriveSystemAndOptions", resourceCulture);
            }
        }
        
        public static string ID_SetFreqConvSelectionAndOptions {
            get {
                return ResourceManager.GetString("ID_SetFreqConvSelectionAndOptions", resourceCulture);
            }
        }
        
        public static string ID_SetLineModuleSelectionAndOptions {
            get {
                return ResourceManager.GetString("ID_SetLineModuleSelectionAndOptions", resourceCulture);
            }
        }
        
        public static string ID_SetMotorModuleSelectionAndOptions {
            get {
                return ResourceManager.GetString("ID_SetMotorModuleSelectionAndOptions", resourceCulture);
            }
        }
        
        public static string ID_SetMotorSelectionAndOptions {
            get {
                return ResourceManager.GetString("ID_SetMotorSelectionAndOptions", resourceCulture);
            }
        }
        
        public static string ID_SetNextGearRatio {
            get {
                return ResourceManager.GetString("ID_SetNextGearRatio", resourceCulture);
            }
        }
        
        public static string ID_SetNextGearSize {
            get {
                return ResourceManager.GetString("ID_SetNextGearSize", resourceCulture);
            }
        }
        
        public static string ID_SetNextMotorPower {
            get {
                return ResourceManager.GetString("ID_SetNextMotorPower", resourceCulture);
            }
        }
        
        public static string ID_SetPrevGearRatio {
            get {
                return ResourceManager.GetString("ID_SetPrevGearRatio", resourceCulture);
            }
        }
        
        public static string ID_SetPrevGearSize {
            get {
                return ResourceManager.GetString("ID_SetPrevGearSize", resourceCulture);
            }
        }
        
        public static string ID_SetPrevMotorPower {
            get {
                return ResourceManager.GetString("ID_SetPrevMotorPower", resourceCulture);
            }
        }
        
        public static string ID_ShaftHeight {
            get {
                return ResourceManager.GetString("ID_ShaftHeight", resourceCulture);
            }
        }
        
        public static string ID_Show {
            get {
                return ResourceManager.GetString("ID_Show", resourceCulture);
            }
        }
        
        public static string ID_Show_Details {
            get {
                return ResourceManager.GetString("ID_Show_Details", resourceCulture);
            }
        }
        
        public static string ID_ShowAlternatives {
            get {
                return ResourceManager.GetString("ID_ShowAlternatives", resourceCulture);
            }
        }
        
        public static string ID_SignalConnection {
            get {
                return ResourceManager.GetString("ID_SignalConnection", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeBrake {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeBrake", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeDq {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeDq", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeIntegrated {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeIntegrated", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeIntegratedViaM12_HTL {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeIntegratedViaM12_HTL", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeIntegratedViaM12_HTL_SSI {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeIntegratedViaM12_HTL_SSI", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeIntegratedViaM12_SSI {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeIntegratedViaM12_SSI", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeIntegratedViaSubD {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeIntegratedViaSubD", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeIntegratedViaTerminals {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeIntegratedViaTerminals", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeIntegratedViaTerminalsSubD {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeIntegratedViaTerminalsSubD", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeSmcViaSubD {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeSmcViaSubD", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeSmcViaSubDCabinetOption {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeSmcViaSubDCabinetOption", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeSmcViaTerminals {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeSmcViaTerminals", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeSmcViaTerminalsCabinetOption {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeSmcViaTerminalsCabinetOption", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeSME {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeSME", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeSmsViaTerminalsSubD {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeSmsViaTerminalsSubD", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeSmsViaTerminalsSubDCabinetOption {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeSmsViaTerminalsSubDCabinetOption", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeTemperature {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeTemperature", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeTM120 {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeTM120", resourceCulture);
            }
        }
        
        public static string ID_SignalConnectionTypeUnknown {
            get {
                return ResourceManager.GetString("ID_SignalConnectionTypeUnknown", resourceCulture);
            }
        }
        
        public static string ID_SignalConnector {
            get {
                return ResourceManager.GetString("ID_SignalConnector", resourceCulture);
            }
        }
        
        public static string ID_SignalType {
            get {
                return ResourceManager.GetString("ID_SignalType", resourceCulture);
            }
        }
        
        public static string ID_SimpleMotorSelection {
            get {
                return ResourceManager.GetString("ID_SimpleMotorSelection", resourceCulture);
            }
        }
        
        public static string ID_SinamicsG115D {
            get {
                return ResourceManager.GetString("ID_SinamicsG115D", resourceCulture);
            }
        }
        
        public static string ID_Size {
            get {
                return ResourceManager.GetString("ID_Size", resourceCulture);
            }
        }
        
        public static string ID_Sizer_Combi_InternalInterfaceControllerMotorBrakes {
            get {
                return ResourceManager.GetString("ID_Sizer_Combi_InternalInterfaceControllerMotorBrakes", resourceCulture);
            }
        }
        
        public static string ID_SizerNavigation_Enable {
            get {
                return ResourceManager.GetString("ID_SizerNavigation_Enable", resourceCulture);
            }
        }
        
        public static string ID_SizerNavigation_Next {
            get {
                return ResourceManager.GetString("ID_SizerNavigation_Next", resourceCulture);
            }
        }
        
        public static string ID_SMC10 {
            get {
                return ResourceManager.GetString("ID_SMC10", resourceCulture);
            }
        }
        
        public static string ID_SMC20 {
            get {
                return ResourceManager.GetString("ID_SMC20", resourceCulture);
            }
        }
        
        public static string ID_SMC30 {
            get {
                return ResourceManager.GetString("ID_SMC30", resourceCulture);
            }
        }
        
        public static string ID_SMC40 {
            get {
                return ResourceManager.GetString("ID_SMC40", resourceCulture);
            }
        }
        
        public static string ID_SME120 {
            get {
                return ResourceManager.GetString("ID_SME120", resourceCulture);
            }
        }
        
        public static string ID_SME125 {
            get {
                return ResourceManager.GetString("ID_SME125", resourceCulture);
            }
        }
        
        public static string ID_SME20 {
            get {
                return ResourceManager.GetString("ID_SME20", resourceCulture);
            }
        }
        
        public static string ID_SME25 {
            get {
                return ResourceManager.GetString("ID_SME25", resourceCulture);
            }
        }
        
        public static string ID_SortingAccordingTo {
            get {
                return ResourceManager.GetString("ID_SortingAccordingTo", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_GearSize {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_GearSize", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_MotorSize {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_MotorSize", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_PowerDensity {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_PowerDensity", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_Rated_Force {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_Rated_Force", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_Rated_Power {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_Rated_Power", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_Rated_Torque {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_Rated_Torque", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_Static_Force {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_Static_Force", resourceCulture);
            }
        }
        
        public static string ID_SortingCriteria_Static_Torque {
            get {
                return ResourceManager.GetString("ID_SortingCriteria_Static_Torque", resourceCulture);
            }
        }
        
        public static string ID_Source {
            get {
                return ResourceManager.GetString("ID_Source", resourceCulture);
            }
        }
        
        public static string ID_SpecialAxisProperties {
            get {
                return ResourceManager.GetString("ID_SpecialAxisProperties", resourceCulture);
            }
        }
        
        public static string ID_SpecialCableProperties {
            get {
                return ResourceManager.GetString("ID_SpecialCableProperties", resourceCulture);
            }
        }
        
        public static string ID_SpecialControlElectronicsProperties {
            get {
                return ResourceManager.GetString("ID_SpecialControlElectronicsProperties", resourceCulture);
            }
        }
        
        public static string ID_SpecificValue {
            get {
                return ResourceManager.GetString("ID_SpecificValue", resourceCulture);
            }
        }
        
        public static string ID_SpecificValue_SlidingMass {
            get {
                return ResourceManager.GetString("ID_SpecificValue_SlidingMass", resourceCulture);
            }
        }
        
        public static string ID_Speed {
            get {
                return ResourceManager.GetString("ID_Speed", resourceCulture);
            }
        }
        
        public static string ID_Speed_Axis {
            get {
                return ResourceManager.GetString("ID_Speed_Axis", resourceCulture);
            }
        }
        
        public static string ID_Speed_cm_per_s {
            get {
                return ResourceManager.GetString("ID_Speed_cm_per_s", resourceCulture);
            }
        }
        
        public static string ID_Speed_km_per_h {
            get {
                return ResourceManager.GetString("ID_Speed_km_per_h", resourceCulture);
            }
        }
        
        public static string ID_Speed_m_per_min {
            get {
                return ResourceManager.GetString("ID_Speed_m_per_min", resourceCulture);
            }
        }
        
        public static string ID_Speed_m_per_s {
            get {
                return ResourceManager.GetString("ID_Speed_m_per_s", resourceCulture);
            }
        }
        
        public static string ID_Speed_mm_per_s {
            get {
                return ResourceManager.GetString("ID_Speed_mm_per_s", resourceCulture);
            }
        }
        
        public static string ID_SpeedRange {
            get {
                return ResourceManager.GetString("ID_SpeedRange", resourceCulture);
            }
        }
        
        public static string ID_SpeedRange_1_10 {
            get {
                return ResourceManager.GetString("ID_SpeedRange_1_10", resourceCulture);
            }
        }
        
        public static string ID_SpeedRange_1_10_Short {
            get {
                return ResourceManager.GetString("ID_SpeedRange_1_10_Short", resourceCulture);
            }
        }
        
        public static string ID_SpeedRange_1_5 {
            get {
                return ResourceManager.GetString("ID_SpeedRange_1_5", resourceCulture);
            }
        }
        
        public static string ID_SpeedRange_1_5_Short {
            get {
                return ResourceManager.GetString("ID_SpeedRange_1_5_Short", resourceCulture);
            }
        }
        
        public static string ID_SpeedRange_1_87 {
            get {
                return ResourceManager.GetString("ID_SpeedRange_1_87", resourceCulture);
            }
        }
        
        public static string ID_SpeedRange_1_87_Short {
            get {
                return ResourceManager.GetString("ID_SpeedRange_1_87_Short", resourceCulture);
            }
        }
        
        public static string ID_StallCurrent {
            get {
                return ResourceManager.GetString("ID_StallCurrent", resourceCulture);
            }
        }
        
        public static string ID_StandardBacklash {
            get {
                return ResourceManager.GetString("ID_StandardBacklash", resourceCulture);
            }
        }
        
        public static string ID_StandardGearbox {
            get {
                return ResourceManager.GetString("ID_StandardGearbox", resourceCulture);
            }
        }
        
        public static string ID_State {
            get {
                return ResourceManager.GetString("ID_State", resourceCulture);
            }
        }
        
        public static string ID_StaticForce {
            get {
                return ResourceManager.GetString("ID_StaticForce", resourceCulture);
            }
        }
        
        public static string ID_StaticOutputTorque {
            get {
                return ResourceManager.GetString("ID_StaticOutputTorque", resourceCulture);
            }
        }
        
        public static string ID_StaticTorque {
            get {
                return ResourceManager.GetString("ID_StaticTorque", resourceCulture);
            }
        }
        
        public static string ID_Steel {
            get {
                return ResourceManager.GetString("ID_Steel", resourceCulture);
            }
        }
        
        public static string ID_SteelBronzePoorlyLubricated {
            get {
                return ResourceManager.GetString("ID_SteelBronzePoorlyLubricated", resourceCulture);
            }
        }
        
        public static string ID_SteelBronzeWellLubricated {
            get {
                return ResourceManager.GetString("ID_SteelBronzeWellLubricated", resourceCulture);
            }
        }
        
        public static string ID_SteelMetalPoorlyLubricated {
            get {
                return ResourceManager.GetString("ID_SteelMetalPoorlyLubricated", resourceCulture);
            }
        }
        
        public static string ID_SteelMetalWellLubricated {
            get {
                return ResourceManager.GetString("ID_SteelMetalWellLubricated", resourceCulture);
            }
        }
        
        public static string ID_SteelOnSteel {
            get {
                return ResourceManager.GetString("ID_SteelOnSteel", resourceCulture);
            }
        }
        
        public static string ID_StudsIronLubricated {
            get {
                return ResourceManager.GetString("ID_StudsIronLubricated", resourceCulture);
            }
        }
        
        public static string ID_Suitability {
            get {
                return ResourceManager.GetString("ID_Suitability", resourceCulture);
            }
        }
        
        public static string ID_suitable {
            get {
                return ResourceManager.GetString("ID_suitable", resourceCulture);
            }
        }
        
        public static string ID_Sum {
            get {
                return ResourceManager.GetString("ID_Sum", resourceCulture);
            }
        }
        
        public static string ID_Summary {
            get {
                return ResourceManager.GetString("ID_Summary", resourceCulture);
            }
        }
        
        public static string ID_SumOfInertia_Tooltip {
            get {
                return ResourceManager.GetString("ID_SumOfInertia_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_SupplySystem {
            get {
                return ResourceManager.GetString("ID_SupplySystem", resourceCulture);
            }
        }
        
        public static string ID_SwitchingOperationPerDay {
            get {
                return ResourceManager.GetString("ID_SwitchingOperationPerDay", resourceCulture);
            }
        }
        
        public static string ID_Synchronous_Axis {
            get {
                return ResourceManager.GetString("ID_Synchronous_Axis", resourceCulture);
            }
        }
        
        public static string ID_SystemPower {
            get {
                return ResourceManager.GetString("ID_SystemPower", resourceCulture);
            }
        }
        
        public static string ID_SystemStructure {
            get {
                return ResourceManager.GetString("ID_SystemStructure", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus_ASi {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus_ASi", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus_CanOpen {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus_CanOpen", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus_EtherCat {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus_EtherCat", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus_IoControlled {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus_IoControlled", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus_Profibus {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus_Profibus", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus_Profinet {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus_Profinet", resourceCulture);
            }
        }
        
        public static string ID_Technology_Fieldbus_UssModbus {
            get {
                return ResourceManager.GetString("ID_Technology_Fieldbus_UssModbus", resourceCulture);
            }
        }
        
        public static string ID_Technology_IntegratedSafety {
            get {
                return ResourceManager.GetString("ID_Technology_IntegratedSafety", resourceCulture);
            }
        }
        
        public static string ID_Technology_MotionControl {
            get {
                return ResourceManager.GetString("ID_Technology_MotionControl", resourceCulture);
            }
        }
        
        public static string ID_Technology_MotionControl_DriveController_Sinamics {
            get {
                return ResourceManager.GetString("ID_Technology_MotionControl_DriveController_Sinamics", resourceCulture);
            }
        }
        
        public static string ID_Technology_MotionControl_PLC {
            get {
                return ResourceManager.GetString("ID_Technology_MotionControl_PLC", resourceCulture);
            }
        }
        
        public static string ID_Technology_MotionControl_Sinumerik {
            get {
                return ResourceManager.GetString("ID_Technology_MotionControl_Sinumerik", resourceCulture);
            }
        }
        
        public static string ID_Technology_NumericalControl_Cnc {
            get {
                return ResourceManager.GetString("ID_Technology_NumericalControl_Cnc", resourceCulture);
            }
        }
        
        public static string ID_Technology_NumericalControl_HighlyProductive {
            get {
                return ResourceManager.GetString("ID_Technology_NumericalControl_HighlyProductive", resourceCulture);
            }
        }
        
        public static string ID_Technology_NumericalControl_Machine {
            get {
                return ResourceManager.GetString("ID_Technology_NumericalControl_Machine", resourceCulture);
            }
        }
        
        public static string ID_Technology_NumericalControl_Type {
            get {
                return ResourceManager.GetString("ID_Technology_NumericalControl_Type", resourceCulture);
            }
        }
        
        public static string ID_Technology_RegenerativeMode {
            get {
                return ResourceManager.GetString("ID_Technology_RegenerativeMode", resourceCulture);
            }
        }
        
        public static string ID_Technology_SpeedControl {
            get {
                return ResourceManager.GetString("ID_Technology_SpeedControl", resourceCulture);
            }
        }
        
        public static string ID_Technology_SpeedControl_FreqencyControl {
            get {
                return ResourceManager.GetString("ID_Technology_SpeedControl_FreqencyControl", resourceCulture);
            }
        }
        
        public static string ID_Technology_SpeedControl_Sensorless {
            get {
                return ResourceManager.GetString("ID_Technology_SpeedControl_Sensorless", resourceCulture);
            }
        }
        
        public static string ID_Technology_SpeedControl_SpeedEncoder {
            get {
                return ResourceManager.GetString("ID_Technology_SpeedControl_SpeedEncoder", resourceCulture);
            }
        }
        
        public static string ID_Temperature {
            get {
                return ResourceManager.GetString("ID_Temperature", resourceCulture);
            }
        }
        
        public static string ID_TemperatureCelsius_Degrees {
            get {
                return ResourceManager.GetString("ID_TemperatureCelsius_Degrees", resourceCulture);
            }
        }
        
        public static string ID_TemperatureFreqConv {
            get {
                return ResourceManager.GetString("ID_TemperatureFreqConv", resourceCulture);
            }
        }
        
        public static string ID_TemperatureRiseClass {
            get {
                return ResourceManager.GetString("ID_TemperatureRiseClass", resourceCulture);
            }
        }
        
        public static string ID_TemperatureRiseClass_B {
            get {
                return ResourceManager.GetString("ID_TemperatureRiseClass_B", resourceCulture);
            }
        }
        
        public static string ID_TemperatureRiseClass_F {
            get {
                return ResourceManager.GetString("ID_TemperatureRiseClass_F", resourceCulture);
            }
        }
        
        public static string ID_TemperatureThermoDynamic_K {
            get {
                return ResourceManager.GetString("ID_TemperatureThermoDynamic_K", resourceCulture);
            }
        }
        
        public static string ID_TemperaturMotor {
            get {
                return ResourceManager.GetString("ID_TemperaturMotor", resourceCulture);
            }
        }
        
        public static string ID_TempSensorEvaluation {
            get {
                return ResourceManager.GetString("ID_TempSensorEvaluation", resourceCulture);
            }
        }
        
        public static string ID_TerminalBox {
            get {
                return ResourceManager.GetString("ID_TerminalBox", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_AddTerminalModule_Button {
            get {
                return ResourceManager.GetString("ID_TerminalModule_AddTerminalModule_Button", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_TM120 {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM120", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_TM15 {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM15", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_TM15_DIDO {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM15_DIDO", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_TM150 {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM150", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_TM31 {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM31", resourceCulture);
            }
        }
        
        public static string ID_TerminalModule_TM41 {
            get {
                return ResourceManager.GetString("ID_TerminalModule_TM41", resourceCulture);
            }
        }
    }
}
