namespace Shared.Common.UI.Resources {
    public partial class UITexts {

        public static string ID_PortfolioSelection_LowestSupplyVoltage_TooltipText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_LowestSupplyVoltage_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionDust_Extb {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionDust_Extb", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionDust_Extc {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionDust_Extc", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionDust_LabelText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionDust_LabelText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionDust_None {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionDust_None", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionDust_TooltipText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionDust_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionGas_Exdb {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionGas_Exdb", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionGas_Exec {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionGas_Exec", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionGas_LabelText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionGas_LabelText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionGas_None {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionGas_None", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MinimalExplosionGas_TooltipText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MinimalExplosionGas_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Mintempundervoltage {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Mintempundervoltage", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Motor {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Motor", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MotorModuleSeries {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MotorModuleSeries", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_MotorSeries {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_MotorSeries", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Mounting_Label {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Mounting_Label", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Mounting_Motor_Mounted {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Mounting_Motor_Mounted", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Mounting_Or_Label {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Mounting_Or_Label", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Mounting_Wall_Mounted {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Mounting_Wall_Mounted", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Multi_Axis_DriveType {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Multi_Axis_DriveType", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_NoSuitableFreqConvWarning {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_NoSuitableFreqConvWarning", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_NoSuitableFrequencyConverter {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_NoSuitableFrequencyConverter", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_NoSuitableGearboxWarning {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_NoSuitableGearboxWarning", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_NoSuitableMotors {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_NoSuitableMotors", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_NoSuitableMotorsWarning {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_NoSuitableMotorsWarning", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_OutputTorqueRange {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_OutputTorqueRange", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_PossibleSolutions {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_PossibleSolutions", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_PossibleSolutions_SelectAll {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_PossibleSolutions_SelectAll", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_RatedPowerRange {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_RatedPowerRange", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Regulation_Max {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Regulation_Max", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Regulation_Smart {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Regulation_Smart", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_RegulationMode {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_RegulationMode", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Regulaton_Actvie {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Regulaton_Actvie", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_ReluctanceMotor_RadioButtonText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_ReluctanceMotor_RadioButtonText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Shorttermfluctuation {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Shorttermfluctuation", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Single_Axis_DriveType {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Single_Axis_DriveType", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_StandardSupplySystem {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_StandardSupplySystem", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_SupplySystem {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_SupplySystem", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_SupplySystem_TooltipText {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_SupplySystem_TooltipText", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Technology {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Technology", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Use_ALM {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Use_ALM", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Use_BML {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Use_BML", resourceCulture);
            }
        }
        
        public static string ID_PortfolioSelection_Use_SML {
            get {
                return ResourceManager.GetString("ID_PortfolioSelection_Use_SML", resourceCulture);
            }
        }
        
        public static string ID_PortfolioValidation {
            get {
                return ResourceManager.GetString("ID_PortfolioValidation", resourceCulture);
            }
        }
        
        public static string ID_Position {
            get {
                return ResourceManager.GetString("ID_Position", resourceCulture);
            }
        }
        
        public static string ID_Positioning_Axis {
            get {
                return ResourceManager.GetString("ID_Positioning_Axis", resourceCulture);
            }
        }
        
        public static string ID_Power {
            get {
                return ResourceManager.GetString("ID_Power", resourceCulture);
            }
        }
        
        public static string ID_Power_kW {
            get {
                return ResourceManager.GetString("ID_Power_kW", resourceCulture);
            }
        }
        
        public static string ID_Power_miliW {
            get {
                return ResourceManager.GetString("ID_Power_miliW", resourceCulture);
            }
        }
        
        public static string ID_Power_MW {
            get {
                return ResourceManager.GetString("ID_Power_MW", resourceCulture);
            }
        }
        
        public static string ID_Power_P {
            get {
                return ResourceManager.GetString("ID_Power_P", resourceCulture);
            }
        }
        
        public static string ID_Power_W {
            get {
                return ResourceManager.GetString("ID_Power_W", resourceCulture);
            }
        }
        
        public static string ID_PowerAtOperationPoint {
            get {
                return ResourceManager.GetString("ID_PowerAtOperationPoint", resourceCulture);
            }
        }
        
        public static string ID_PowerCableConnector {
            get {
                return ResourceManager.GetString("ID_PowerCableConnector", resourceCulture);
            }
        }
        
        public static string ID_PowerCableCrossSection {
            get {
                return ResourceManager.GetString("ID_PowerCableCrossSection", resourceCulture);
            }
        }
        
        public static string ID_PowerCableSpecifics {
            get {
                return ResourceManager.GetString("ID_PowerCableSpecifics", resourceCulture);
            }
        }
        
        public static string ID_PowerCableVariant {
            get {
                return ResourceManager.GetString("ID_PowerCableVariant", resourceCulture);
            }
        }
        
        public static string ID_PowerConnection {
            get {
                return ResourceManager.GetString("ID_PowerConnection", resourceCulture);
            }
        }
        
        public static string ID_PowerFromLoadForceAtMotorShaft {
            get {
                return ResourceManager.GetString("ID_PowerFromLoadForceAtMotorShaft", resourceCulture);
            }
        }
        
        public static string ID_PowerFromLoadTorqueAtMotorShaft {
            get {
                return ResourceManager.GetString("ID_PowerFromLoadTorqueAtMotorShaft", resourceCulture);
            }
        }
        
        public static string ID_PowerFromMotorForceFromLoadCurve {
            get {
                return ResourceManager.GetString("ID_PowerFromMotorForceFromLoadCurve", resourceCulture);
            }
        }
        
        public static string ID_PowerFromMotorTorqueFromLoadCurve {
            get {
                return ResourceManager.GetString("ID_PowerFromMotorTorqueFromLoadCurve", resourceCulture);
            }
        }
        
        public static string ID_Precision_planetary_gearbox {
            get {
                return ResourceManager.GetString("ID_Precision_planetary_gearbox", resourceCulture);
            }
        }
        
        public static string ID_PrecisionCooler {
            get {
                return ResourceManager.GetString("ID_PrecisionCooler", resourceCulture);
            }
        }
        
        public static string ID_Pressure_hPa {
            get {
                return ResourceManager.GetString("ID_Pressure_hPa", resourceCulture);
            }
        }
        
        public static string ID_Pressure_Pa {
            get {
                return ResourceManager.GetString("ID_Pressure_Pa", resourceCulture);
            }
        }
        
        public static string ID_PrimarySection {
            get {
                return ResourceManager.GetString("ID_PrimarySection", resourceCulture);
            }
        }
        
        public static string ID_Print_CommonOverview {
            get {
                return ResourceManager.GetString("ID_Print_CommonOverview", resourceCulture);
            }
        }
        
        public static string ID_Print_MotionProfileLoad_CurveHeader {
            get {
                return ResourceManager.GetString("ID_Print_MotionProfileLoad_CurveHeader", resourceCulture);
            }
        }
        
        public static string ID_Print_MotionProfileMotorOutput_CurveHeader {
            get {
                return ResourceManager.GetString("ID_Print_MotionProfileMotorOutput_CurveHeader", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_AlienMotor {
            get {
                return ResourceManager.GetString("ID_PrintDialog_AlienMotor", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_AxisOverview {
            get {
                return ResourceManager.GetString("ID_PrintDialog_AxisOverview", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_CommonOverview {
            get {
                return ResourceManager.GetString("ID_PrintDialog_CommonOverview", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_ConstantLoad {
            get {
                return ResourceManager.GetString("ID_PrintDialog_ConstantLoad", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_DCLink {
            get {
                return ResourceManager.GetString("ID_PrintDialog_DCLink", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_DriveSystem {
            get {
                return ResourceManager.GetString("ID_PrintDialog_DriveSystem", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_FreqConv {
            get {
                return ResourceManager.GetString("ID_PrintDialog_FreqConv", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_LoadCharacteristics {
            get {
                return ResourceManager.GetString("ID_PrintDialog_LoadCharacteristics", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_LoadCycle {
            get {
                return ResourceManager.GetString("ID_PrintDialog_LoadCycle", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_LoadCycleImport {
            get {
                return ResourceManager.GetString("ID_PrintDialog_LoadCycleImport", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_Mechanics {
            get {
                return ResourceManager.GetString("ID_PrintDialog_Mechanics", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_MessageCenter {
            get {
                return ResourceManager.GetString("ID_PrintDialog_MessageCenter", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_MoMo {
            get {
                return ResourceManager.GetString("ID_PrintDialog_MoMo", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_MotionProfile {
            get {
                return ResourceManager.GetString("ID_PrintDialog_MotionProfile", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_Motor {
            get {
                return ResourceManager.GetString("ID_PrintDialog_Motor", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_MotorModule {
            get {
                return ResourceManager.GetString("ID_PrintDialog_MotorModule", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_RampUp {
            get {
                return ResourceManager.GetString("ID_PrintDialog_RampUp", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_Spindle {
            get {
                return ResourceManager.GetString("ID_PrintDialog_Spindle", resourceCulture);
            }
        }
        
        public static string ID_PrintDialog_Topology {
            get {
                return ResourceManager.GetString("ID_PrintDialog_Topology", resourceCulture);
            }
        }
        
        public static string ID_Printing_AlienMotorData {
            get {
                return ResourceManager.GetString("ID_Printing_AlienMotorData", resourceCulture);
            }
        }
        
        public static string ID_Printing_Allowed_motor_temperatur_rise {
            get {
                return ResourceManager.GetString("ID_Printing_Allowed_motor_temperatur_rise", resourceCulture);
            }
        }
        
        public static string ID_Printing_ArticleNumbers {
            get {
                return ResourceManager.GetString("ID_Printing_ArticleNumbers", resourceCulture);
            }
        }
        
        public static string ID_Printing_Brake {
            get {
                return ResourceManager.GetString("ID_Printing_Brake", resourceCulture);
            }
        }
        
        public static string ID_Printing_Brake_ApplicationTimeAdditionalInfo {
            get {
                return ResourceManager.GetString("ID_Printing_Brake_ApplicationTimeAdditionalInfo", resourceCulture);
            }
        }
        
        public static string ID_Printing_BrakingResistorData_Header {
            get {
                return ResourceManager.GetString("ID_Printing_BrakingResistorData_Header", resourceCulture);
            }
        }
        
        public static string ID_Printing_BrakingResistorUtilization_Header {
            get {
                return ResourceManager.GetString("ID_Printing_BrakingResistorUtilization_Header", resourceCulture);
            }
        }
        
        public static string ID_Printing_CatalogData {
            get {
                return ResourceManager.GetString("ID_Printing_CatalogData", resourceCulture);
            }
        }
        
        public static string ID_Printing_Certificates {
            get {
                return ResourceManager.GetString("ID_Printing_Certificates", resourceCulture);
            }
        }
        
        public static string ID_Printing_ConfigurationNotes {
            get {
                return ResourceManager.GetString("ID_Printing_ConfigurationNotes", resourceCulture);
            }
        }
        
        public static string ID_Printing_ControlMode {
            get {
                return ResourceManager.GetString("ID_Printing_ControlMode", resourceCulture);
            }
        }
        
        public static string ID_Printing_Converter_PowerModule {
            get {
                return ResourceManager.GetString("ID_Printing_Converter_PowerModule", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_Curves {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_Curves", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_Header1 {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_Header1", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_MaxPower {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_MaxPower", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_MaxRegPower {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_MaxRegPower", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_MeanPower {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_MeanPower", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_MeanRegPower {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_MeanRegPower", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_PowerCurvesHeader {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_PowerCurvesHeader", resourceCulture);
            }
        }
        
        public static string ID_Printing_DcLink_TotalDCLinkPower {
            get {
                return ResourceManager.GetString("ID_Printing_DcLink_TotalDCLinkPower", resourceCulture);
            }
        }
        
        public static string ID_Printing_DeratedUnderCurrentEnvConditionsAndOptions {
            get {
                return ResourceManager.GetString("ID_Printing_DeratedUnderCurrentEnvConditionsAndOptions", resourceCulture);
            }
        }
        
        public static string ID_Printing_DetailedInformation {
            get {
                return ResourceManager.GetString("ID_Printing_DetailedInformation", resourceCulture);
            }
        }
        
        public static string ID_Printing_DetailsAndOptions {
            get {
                return ResourceManager.GetString("ID_Printing_DetailsAndOptions", resourceCulture);
            }
        }
        
        public static string ID_Printing_DeviceProperties_Changed {
            get {
                return ResourceManager.GetString("ID_Printing_DeviceProperties_Changed", resourceCulture);
            }
        }
        
        public static string ID_Printing_DeviceProperties_Created {
            get {
                return ResourceManager.GetString("ID_Printing_DeviceProperties_Created", resourceCulture);
            }
        }
        
        public static string ID_Printing_DeviceProperties_Editor {
            get {
                return ResourceManager.GetString("ID_Printing_DeviceProperties_Editor", resourceCulture);
            }
        }
        
        public static string ID_Printing_DeviceProperties_Notes {
            get {
                return ResourceManager.GetString("ID_Printing_DeviceProperties_Notes", resourceCulture);
            }
        }
        
        public static string ID_Printing_DriveFamily {
            get {
                return ResourceManager.GetString("ID_Printing_DriveFamily", resourceCulture);
            }
        }
        
        public static string ID_Printing_ExplosionProtection {
            get {
                return ResourceManager.GetString("ID_Printing_ExplosionProtection", resourceCulture);
            }
        }
        
        public static string ID_Printing_FreqConv_ControlUnit {
            get {
                return ResourceManager.GetString("ID_Printing_FreqConv_ControlUnit", resourceCulture);
            }
        }
        
        public static string ID_Printing_FreqConvData {
            get {
                return ResourceManager.GetString("ID_Printing_FreqConvData", resourceCulture);
            }
        }
        
        public static string ID_Printing_Gearbox_Service_Factor {
            get {
                return ResourceManager.GetString("ID_Printing_Gearbox_Service_Factor", resourceCulture);
            }
        }
        
        public static string ID_Printing_GearboxStages {
            get {
                return ResourceManager.GetString("ID_Printing_GearboxStages", resourceCulture);
            }
        }
        
        public static string ID_Printing_GearSeries {
            get {
                return ResourceManager.GetString("ID_Printing_GearSeries", resourceCulture);
            }
        }
        
        public static string ID_Printing_Header_Available {
            get {
                return ResourceManager.GetString("ID_Printing_Header_Available", resourceCulture);
            }
        }
        
        public static string ID_Printing_Header_Required {
            get {
                return ResourceManager.GetString("ID_Printing_Header_Required", resourceCulture);
            }
        }
        
        public static string ID_Printing_ImportantMotorOperationsPoints {
            get {
                return ResourceManager.GetString("ID_Printing_ImportantMotorOperationsPoints", resourceCulture);
            }
        }
        
        public static string ID_Printing_ImportantMotorOperationsPoints_motorGearboxCombination {
            get {
                return ResourceManager.GetString("ID_Printing_ImportantMotorOperationsPoints_motorGearboxCombination", resourceCulture);
            }
        }
        
        public static string ID_Printing_InertiaRatio {
            get {
                return ResourceManager.GetString("ID_Printing_InertiaRatio", resourceCulture);
            }
        }
        
        public static string ID_Printing_InertiaRatio_Symbol {
            get {
                return ResourceManager.GetString("ID_Printing_InertiaRatio_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Printing_Interface {
            get {
                return ResourceManager.GetString("ID_Printing_Interface", resourceCulture);
            }
        }
        
        public static string ID_Printing_J_Symbol {
            get {
                return ResourceManager.GetString("ID_Printing_J_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Printing_JOwn_Symbol {
            get {
                return ResourceManager.GetString("ID_Printing_JOwn_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Printing_JParallel_Symbol {
            get {
                return ResourceManager.GetString("ID_Printing_JParallel_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Printing_LeverArm {
            get {
                return ResourceManager.GetString("ID_Printing_LeverArm", resourceCulture);
            }
        }
        
        public static string ID_Printing_LineData {
            get {
                return ResourceManager.GetString("ID_Printing_LineData", resourceCulture);
            }
        }
        
        public static string ID_Printing_LoadCharacteristic_SquareLawTorque {
            get {
                return ResourceManager.GetString("ID_Printing_LoadCharacteristic_SquareLawTorque", resourceCulture);
            }
        }
        
        public static string ID_Printing_LoadCycleImport_CurveData {
            get {
                return ResourceManager.GetString("ID_Printing_LoadCycleImport_CurveData", resourceCulture);
            }
        }
        
        public static string ID_Printing_LoadInertia {
            get {
                return ResourceManager.GetString("ID_Printing_LoadInertia", resourceCulture);
            }
        }
        
        public static string ID_Printing_m_hollow {
            get {
                return ResourceManager.GetString("ID_Printing_m_hollow", resourceCulture);
            }
        }
        
        public static string ID_Printing_Mass_Symbol {
            get {
                return ResourceManager.GetString("ID_Printing_Mass_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Printing_Masses_Required_installation_dimensions {
            get {
                return ResourceManager.GetString("ID_Printing_Masses_Required_installation_dimensions", resourceCulture);
            }
        }
        
        public static string ID_Printing_MaxOutputTorqueEmergencyOff {
            get {
                return ResourceManager.GetString("ID_Printing_MaxOutputTorqueEmergencyOff", resourceCulture);
            }
        }
        
        public static string ID_Printing_MaxRadialForce {
            get {
                return ResourceManager.GetString("ID_Printing_MaxRadialForce", resourceCulture);
            }
        }
        
        public static string ID_Printing_Mechanical_Brake_Catalog_Data {
            get {
                return ResourceManager.GetString("ID_Printing_Mechanical_Brake_Catalog_Data", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechanicalBrakeUtilization_Header {
            get {
                return ResourceManager.GetString("ID_Printing_MechanicalBrakeUtilization_Header", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechanicalBrakeUtilization_TorqueAtRotorGravPull {
            get {
                return ResourceManager.GetString("ID_Printing_MechanicalBrakeUtilization_TorqueAtRotorGravPull", resourceCulture);
            }
        }
        
        public static string ID_PRINTING_MechanicalUtilization_Torque {
            get {
                return ResourceManager.GetString("ID_PRINTING_MechanicalUtilization_Torque", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_BrakeDelay {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_BrakeDelay", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_BrakingEnergy {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_BrakingEnergy", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_BrakingTorqueAtGearboxOutput {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_BrakingTorqueAtGearboxOutput", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_DecelerationOfPayload {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_DecelerationOfPayload", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_RotorSpeedAtBrakeActivation {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_RotorSpeedAtBrakeActivation", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_RotorSpeedAtBrakeDelay {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_RotorSpeedAtBrakeDelay", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_SafetyFactorMaxStatic {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_SafetyFactorMaxStatic", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_SafetyFactorMotorRated {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_SafetyFactorMotorRated", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_StoppingDuration {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_StoppingDuration", resourceCulture);
            }
        }
        
        public static string ID_Printing_MechBrake_TorqueAtRotorDue {
            get {
                return ResourceManager.GetString("ID_Printing_MechBrake_TorqueAtRotorDue", resourceCulture);
            }
        }
        
        public static string ID_Printing_MessageCenter {
            get {
                return ResourceManager.GetString("ID_Printing_MessageCenter", resourceCulture);
            }
        }
        
        public static string ID_Printing_MessageDetails {
            get {
                return ResourceManager.GetString("ID_Printing_MessageDetails", resourceCulture);
            }
        }
        
        public static string ID_Printing_Messages {
            get {
                return ResourceManager.GetString("ID_Printing_Messages", resourceCulture);
            }
        }
        
        public static string ID_Printing_MinRotationSpeed {
            get {
                return ResourceManager.GetString("ID_Printing_MinRotationSpeed", resourceCulture);
            }
        }
        
        public static string ID_Printing_MomentOfInertia_External_Symbol {
            get {
                return ResourceManager.GetString("ID_Printing_MomentOfInertia_External_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Printing_MomentOfInertia_Internal_Symbol {
            get {
                return ResourceManager.GetString("ID_Printing_MomentOfInertia_Internal_Symbol", resourceCulture);
            }
        }
        
        public static string ID_Printing_Motion_LoadTransmissionCurve_Header {
            get {
                return ResourceManager.GetString("ID_Printing_Motion_LoadTransmissionCurve_Header", resourceCulture);
            }
        }
        
        public static string ID_Printing_Motor_Currents {
            get {
                return ResourceManager.GetString("ID_Printing_Motor_Currents", resourceCulture);
            }
        }
        
        public static string ID_Printing_Motor_Frequency {
            get {
                return ResourceManager.GetString("ID_Printing_Motor_Frequency", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorConfiguration {
            get {
                return ResourceManager.GetString("ID_Printing_MotorConfiguration", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorCooling {
            get {
                return ResourceManager.GetString("ID_Printing_MotorCooling", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorData {
            get {
                return ResourceManager.GetString("ID_Printing_MotorData", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorEffectiveValues {
            get {
                return ResourceManager.GetString("ID_Printing_MotorEffectiveValues", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorEffectiveValuesTable_AtSpeed {
            get {
                return ResourceManager.GetString("ID_Printing_MotorEffectiveValuesTable_AtSpeed", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorEffectiveValuesTable_EffectiveTorque {
            get {
                return ResourceManager.GetString("ID_Printing_MotorEffectiveValuesTable_EffectiveTorque", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorEfficiency {
            get {
                return ResourceManager.GetString("ID_Printing_MotorEfficiency", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorFamily {
            get {
                return ResourceManager.GetString("ID_Printing_MotorFamily", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorFrameSize {
            get {
                return ResourceManager.GetString("ID_Printing_MotorFrameSize", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorInertia {
            get {
                return ResourceManager.GetString("ID_Printing_MotorInertia", resourceCulture);
            }
        }
        
        public static string ID_Printing_MotorInertia_withoutSymbol {
            get {
                return ResourceManager.GetString("ID_Printing_MotorInertia_withoutSymbol", resourceCulture);
            }
        }
    }
}
