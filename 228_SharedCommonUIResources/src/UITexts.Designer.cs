namespace Shared.Common.UI.Resources {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die ResX-Datei und führen Sie ResGen
    // mit der /str Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class UITexts {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UITexts() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Shared.Common.UI.Resources.UITexts", typeof(UITexts).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzugriffe mit dieser stark typisierten Ressourcenklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ID_1_25_kHz {
            get {
                return ResourceManager.GetString("ID_1_25_kHz", resourceCulture);
            }
        }
        
        public static string ID_1_kHz {
            get {
                return ResourceManager.GetString("ID_1_kHz", resourceCulture);
            }
        }
        
        public static string ID_10_kHz {
            get {
                return ResourceManager.GetString("ID_10_kHz", resourceCulture);
            }
        }
        
        public static string ID_104HzFrequency {
            get {
                return ResourceManager.GetString("ID_104HzFrequency", resourceCulture);
            }
        }

        public static string ID_104P87 {
            get {
                return ResourceManager.GetString("ID_104P87", resourceCulture);
            }
        }

        public static string ID_104P87Long {
            get {
                return ResourceManager.GetString("ID_104P87Long", resourceCulture);
            }
        }
        
        public static string ID_12_kHz {
            get {
                return ResourceManager.GetString("ID_12_kHz", resourceCulture);
            }
        }
        
        public static string ID_14_kHz {
            get {
                return ResourceManager.GetString("ID_14_kHz", resourceCulture);
            }
        }
        
        public static string ID_16_kHz {
            get {
                return ResourceManager.GetString("ID_16_kHz", resourceCulture);
            }
        }
        
        public static string ID_16Hours {
            get {
                return ResourceManager.GetString("ID_16Hours", resourceCulture);
            }
        }
        
        public static string ID_1Phase {
            get {
                return ResourceManager.GetString("ID_1Phase", resourceCulture);
            }
        }
        
        public static string ID_2_5_kHz {
            get {
                return ResourceManager.GetString("ID_2_5_kHz", resourceCulture);
            }
        }
        
        public static string ID_2_kHz {
            get {
                return ResourceManager.GetString("ID_2_kHz", resourceCulture);
            }
        }
        
        public static string ID_24Hours {
            get {
                return ResourceManager.GetString("ID_24Hours", resourceCulture);
            }
        }
        
        public static string ID_3Phase {
            get {
                return ResourceManager.GetString("ID_3Phase", resourceCulture);
            }
        }
        
        public static string ID_4_kHz {
            get {
                return ResourceManager.GetString("ID_4_kHz", resourceCulture);
            }
        }
        
        public static string ID_4Hours {
            get {
                return ResourceManager.GetString("ID_4Hours", resourceCulture);
            }
        }
        
        public static string ID_5_kHz {
            get {
                return ResourceManager.GetString("ID_5_kHz", resourceCulture);
            }
        }
        
        public static string ID_50HzFrequency {
            get {
                return ResourceManager.GetString("ID_50HzFrequency", resourceCulture);
            }
        }
        
        public static string ID_6_kHz {
            get {
                return ResourceManager.GetString("ID_6_kHz", resourceCulture);
            }
        }
        
        public static string ID_60HzFrequency {
            get {
                return ResourceManager.GetString("ID_60HzFrequency", resourceCulture);
            }
        }

        public static string ID_60P50 {
            get {
                return ResourceManager.GetString("ID_60P50", resourceCulture);
            }
        }

        public static string ID_60P50Long {
            get {
                return ResourceManager.GetString("ID_60P50Long", resourceCulture);
            }
        }
        
        public static string ID_7_5_kHz {
            get {
                return ResourceManager.GetString("ID_7_5_kHz", resourceCulture);
            }
        }
        
        public static string ID_8_kHz {
            get {
                return ResourceManager.GetString("ID_8_kHz", resourceCulture);
            }
        }
        
        public static string ID_87HzFrequency {
            get {
                return ResourceManager.GetString("ID_87HzFrequency", resourceCulture);
            }
        }
        
        public static string ID_8Hours {
            get {
                return ResourceManager.GetString("ID_8Hours", resourceCulture);
            }
        }
        
        public static string ID_Acceleration {
            get {
                return ResourceManager.GetString("ID_Acceleration", resourceCulture);
            }
        }
        
        public static string ID_Acceleration_a {
            get {
                return ResourceManager.GetString("ID_Acceleration_a", resourceCulture);
            }
        }
        
        public static string ID_Acceleration_cm_per_SqrSecond {
            get {
                return ResourceManager.GetString("ID_Acceleration_cm_per_SqrSecond", resourceCulture);
            }
        }
        
        public static string ID_Acceleration_g {
            get {
                return ResourceManager.GetString("ID_Acceleration_g", resourceCulture);
            }
        }
        
        public static string ID_Acceleration_index {
            get {
                return ResourceManager.GetString("ID_Acceleration_index", resourceCulture);
            }
        }
        
        public static string ID_Acceleration_m_per_SqrSecond {
            get {
                return ResourceManager.GetString("ID_Acceleration_m_per_SqrSecond", resourceCulture);
            }
        }
        
        public static string ID_Acceleration_mm_per_SqrSecond {
            get {
                return ResourceManager.GetString("ID_Acceleration_mm_per_SqrSecond", resourceCulture);
            }
        }
        
        public static string ID_AcmeScrewSpindle {
            get {
                return ResourceManager.GetString("ID_AcmeScrewSpindle", resourceCulture);
            }
        }
        
        public static string ID_Actual {
            get {
                return ResourceManager.GetString("ID_Actual", resourceCulture);
            }
        }
        
        public static string ID_Adapter {
            get {
                return ResourceManager.GetString("ID_Adapter", resourceCulture);
            }
        }
        
        public static string ID_Adapter_Eta {
            get {
                return ResourceManager.GetString("ID_Adapter_Eta", resourceCulture);
            }
        }
        
        public static string ID_Adapter_Inertia {
            get {
                return ResourceManager.GetString("ID_Adapter_Inertia", resourceCulture);
            }
        }
        
        public static string ID_Adapter_Max_Output_Torque {
            get {
                return ResourceManager.GetString("ID_Adapter_Max_Output_Torque", resourceCulture);
            }
        }
        
        public static string ID_Adapter_Max_Speed {
            get {
                return ResourceManager.GetString("ID_Adapter_Max_Speed", resourceCulture);
            }
        }
        
        public static string ID_AdapterCable {
            get {
                return ResourceManager.GetString("ID_AdapterCable", resourceCulture);
            }
        }
        
        public static string ID_AdapterCable_Abbr {
            get {
                return ResourceManager.GetString("ID_AdapterCable_Abbr", resourceCulture);
            }
        }
        
        public static string ID_AddArticle {
            get {
                return ResourceManager.GetString("ID_AddArticle", resourceCulture);
            }
        }
        
        public static string ID_AddBrakeConnection {
            get {
                return ResourceManager.GetString("ID_AddBrakeConnection", resourceCulture);
            }
        }
        
        public static string ID_AddCable {
            get {
                return ResourceManager.GetString("ID_AddCable", resourceCulture);
            }
        }
        
        public static string ID_AddControlUnit {
            get {
                return ResourceManager.GetString("ID_AddControlUnit", resourceCulture);
            }
        }
        
        public static string ID_AddDirectMachineEncoder {
            get {
                return ResourceManager.GetString("ID_AddDirectMachineEncoder", resourceCulture);
            }
        }
        
        public static string ID_AddDirectMeasuringSystemConnection {
            get {
                return ResourceManager.GetString("ID_AddDirectMeasuringSystemConnection", resourceCulture);
            }
        }
        
        public static string ID_AddDqConnection {
            get {
                return ResourceManager.GetString("ID_AddDqConnection", resourceCulture);
            }
        }
        
        public static string ID_AddDriveSystem {
            get {
                return ResourceManager.GetString("ID_AddDriveSystem", resourceCulture);
            }
        }
        
        public static string ID_AddedArticles {
            get {
                return ResourceManager.GetString("ID_AddedArticles", resourceCulture);
            }
        }
        
        public static string ID_AddedCableSolution {
            get {
                return ResourceManager.GetString("ID_AddedCableSolution", resourceCulture);
            }
        }
        
        public static string ID_AddExtensionCables {
            get {
                return ResourceManager.GetString("ID_AddExtensionCables", resourceCulture);
            }
        }
        
        public static string ID_AddFrequencyConverter {
            get {
                return ResourceManager.GetString("ID_AddFrequencyConverter", resourceCulture);
            }
        }
        
        public static string ID_AddGearedMotor {
            get {
                return ResourceManager.GetString("ID_AddGearedMotor", resourceCulture);
            }
        }
        
        public static string ID_Additional_index {
            get {
                return ResourceManager.GetString("ID_Additional_index", resourceCulture);
            }
        }
        
        public static string ID_Additional_Inertia_Relation_Motor {
            get {
                return ResourceManager.GetString("ID_Additional_Inertia_Relation_Motor", resourceCulture);
            }
        }
        
        public static string ID_AdditionalByMotor_index {
            get {
                return ResourceManager.GetString("ID_AdditionalByMotor_index", resourceCulture);
            }
        }
        
        public static string ID_AddLineModule {
            get {
                return ResourceManager.GetString("ID_AddLineModule", resourceCulture);
            }
        }
        
        public static string ID_AddMotor {
            get {
                return ResourceManager.GetString("ID_AddMotor", resourceCulture);
            }
        }
        
        public static string ID_AddMotorModule {
            get {
                return ResourceManager.GetString("ID_AddMotorModule", resourceCulture);
            }
        }
        
        public static string ID_AddMountingComponents {
            get {
                return ResourceManager.GetString("ID_AddMountingComponents", resourceCulture);
            }
        }
        
        public static string ID_AddPowerConnection {
            get {
                return ResourceManager.GetString("ID_AddPowerConnection", resourceCulture);
            }
        }
        
        public static string ID_AddSignalConnection {
            get {
                return ResourceManager.GetString("ID_AddSignalConnection", resourceCulture);
            }
        }
        
        public static string ID_AddTemperatureConnection {
            get {
                return ResourceManager.GetString("ID_AddTemperatureConnection", resourceCulture);
            }
        }
        
        public static string ID_AirCooled {
            get {
                return ResourceManager.GetString("ID_AirCooled", resourceCulture);
            }
        }
        
        public static string ID_AirCooledPushThrough {
            get {
                return ResourceManager.GetString("ID_AirCooledPushThrough", resourceCulture);
            }
        }
        
        public static string ID_AirGap {
            get {
                return ResourceManager.GetString("ID_AirGap", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalConnectorRJ45 {
            get {
                return ResourceManager.GetString("ID_AlienSignalConnectorRJ45", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeDq {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeDq", resourceCulture);
            }
        }

        public static string ID_AlienSignalTypeEndat21 {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeEndat21", resourceCulture);
            }
        }

        public static string ID_AlienSignalTypeEndat2201 {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeEndat2201", resourceCulture);
            }
        }

        public static string ID_AlienSignalTypeEndat2202 {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeEndat2202", resourceCulture);
            }
        }

        public static string ID_AlienSignalTypeEndat2221 {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeEndat2221", resourceCulture);
            }
        }

        public static string ID_AlienSignalTypeEndat2222 {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeEndat2222", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeHtl {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeHtl", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeHtlTtl {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeHtlTtl", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeResolver {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeResolver", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeSinCos {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeSinCos", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeSinCosNoCD {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeSinCosNoCD", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeSsi {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeSsi", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeSsiSinCos {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeSsiSinCos", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeTemp {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeTemp", resourceCulture);
            }
        }
        
        public static string ID_AlienSignalTypeTtl {
            get {
                return ResourceManager.GetString("ID_AlienSignalTypeTtl", resourceCulture);
            }
        }
        
        public static string ID_All {
            get {
                return ResourceManager.GetString("ID_All", resourceCulture);
            }
        }
        
        public static string ID_AllowedMotorTemperatureRise {
            get {
                return ResourceManager.GetString("ID_AllowedMotorTemperatureRise", resourceCulture);
            }
        }
        
        public static string ID_Aluminium {
            get {
                return ResourceManager.GetString("ID_Aluminium", resourceCulture);
            }
        }
        
        public static string ID_AmbientConditions {
            get {
                return ResourceManager.GetString("ID_AmbientConditions", resourceCulture);
            }
        }
        
        public static string ID_AmbientConditionsTooltip {
            get {
                return ResourceManager.GetString("ID_AmbientConditionsTooltip", resourceCulture);
            }
        }
        
        public static string ID_AmbientTemperature {
            get {
                return ResourceManager.GetString("ID_AmbientTemperature", resourceCulture);
            }
        }
        
        public static string ID_And {
            get {
                return ResourceManager.GetString("ID_And", resourceCulture);
            }
        }
        
        public static string ID_Angle {
            get {
                return ResourceManager.GetString("ID_Angle", resourceCulture);
            }
        }
        
        public static string ID_Angle_alpha {
            get {
                return ResourceManager.GetString("ID_Angle_alpha", resourceCulture);
            }
        }
        
        public static string ID_Angle_Tooltip {
            get {
                return ResourceManager.GetString("ID_Angle_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_AngleOfInclination {
            get {
                return ResourceManager.GetString("ID_AngleOfInclination", resourceCulture);
            }
        }
        
        public static string ID_Angular_Acceleration {
            get {
                return ResourceManager.GetString("ID_Angular_Acceleration", resourceCulture);
            }
        }
        
        public static string ID_Angular_Acceleration_Tooltip {
            get {
                return ResourceManager.GetString("ID_Angular_Acceleration_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_Angular_Deceleration_Tooltip {
            get {
                return ResourceManager.GetString("ID_Angular_Deceleration_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_Angular_Jerk {
            get {
                return ResourceManager.GetString("ID_Angular_Jerk", resourceCulture);
            }
        }
        
        public static string ID_Angular_Velocity {
            get {
                return ResourceManager.GetString("ID_Angular_Velocity", resourceCulture);
            }
        }
        
        public static string ID_Angular_Velocity_Tooltip {
            get {
                return ResourceManager.GetString("ID_Angular_Velocity_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_AngularAcceleration_Degrees_per_SqrSecond {
            get {
                return ResourceManager.GetString("ID_AngularAcceleration_Degrees_per_SqrSecond", resourceCulture);
            }
        }
        
        public static string ID_AngularAcceleration_rad_per_SqrSecond {
            get {
                return ResourceManager.GetString("ID_AngularAcceleration_rad_per_SqrSecond", resourceCulture);
            }
        }
        
        public static string ID_AngularAcceleration_Rotations_per_min_per_s {
            get {
                return ResourceManager.GetString("ID_AngularAcceleration_Rotations_per_min_per_s", resourceCulture);
            }
        }
        
        public static string ID_AngularAcceleration_Rotations_per_SqrSecond {
            get {
                return ResourceManager.GetString("ID_AngularAcceleration_Rotations_per_SqrSecond", resourceCulture);
            }
        }
        
        public static string ID_AngularJerk_Degrees_per_CubSecond {
            get {
                return ResourceManager.GetString("ID_AngularJerk_Degrees_per_CubSecond", resourceCulture);
            }
        }
        
        public static string ID_AngularJerk_rad_per_CubSecond {
            get {
                return ResourceManager.GetString("ID_AngularJerk_rad_per_CubSecond", resourceCulture);
            }
        }
        
        public static string ID_AngularJerk_Rotations_per_CubSecond {
            get {
                return ResourceManager.GetString("ID_AngularJerk_Rotations_per_CubSecond", resourceCulture);
            }
        }
        
        public static string ID_AngularJerk_Rotations_per_min_per_SqrSecond {
            get {
                return ResourceManager.GetString("ID_AngularJerk_Rotations_per_min_per_SqrSecond", resourceCulture);
            }
        }
        
        public static string ID_AngularVelocity_Degrees_per_s {
            get {
                return ResourceManager.GetString("ID_AngularVelocity_Degrees_per_s", resourceCulture);
            }
        }
        
        public static string ID_AngularVelocity_rad_per_s {
            get {
                return ResourceManager.GetString("ID_AngularVelocity_rad_per_s", resourceCulture);
            }
        }
        
        public static string ID_AngularVelocity_Rotations_per_min {
            get {
                return ResourceManager.GetString("ID_AngularVelocity_Rotations_per_min", resourceCulture);
            }
        }
        
        public static string ID_AngularVelocity_Rotations_per_s {
            get {
                return ResourceManager.GetString("ID_AngularVelocity_Rotations_per_s", resourceCulture);
            }
        }
        
        public static string ID_AntiSlip {
            get {
                return ResourceManager.GetString("ID_AntiSlip", resourceCulture);
            }
        }
        
        public static string ID_AntiSlip_AccelerationLimit {
            get {
                return ResourceManager.GetString("ID_AntiSlip_AccelerationLimit", resourceCulture);
            }
        }
        
        public static string ID_AntiSlip_Brake_Warning {
            get {
                return ResourceManager.GetString("ID_AntiSlip_Brake_Warning", resourceCulture);
            }
        }
        
        public static string ID_AntiSlip_MotionProfile_AccelerationWarning {
            get {
                return ResourceManager.GetString("ID_AntiSlip_MotionProfile_AccelerationWarning", resourceCulture);
            }
        }
        
        public static string ID_AntiSlip_NumberOfDrivenWheels {
            get {
                return ResourceManager.GetString("ID_AntiSlip_NumberOfDrivenWheels", resourceCulture);
            }
        }
        
        public static string ID_AntiSlip_RelevantMassOnWheels {
            get {
                return ResourceManager.GetString("ID_AntiSlip_RelevantMassOnWheels", resourceCulture);
            }
        }
        
        public static string ID_AntiSlip_StaticCoefficientOfFriction {
            get {
                return ResourceManager.GetString("ID_AntiSlip_StaticCoefficientOfFriction", resourceCulture);
            }
        }
        
        public static string ID_Any {
            get {
                return ResourceManager.GetString("ID_Any", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForFreqConv {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForFreqConv", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForLineModule {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForLineModule", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForLineModuleContinuousPower {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForLineModuleContinuousPower", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForLineModuleContinuousRegenerativePower {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForLineModuleContinuousRegenerativePower", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForLineModuleMaximumPower {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForLineModuleMaximumPower", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForLineModuleMaximumRegenerativePower {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForLineModuleMaximumRegenerativePower", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForLineModuleNoDcLinkPowerAvailable {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForLineModuleNoDcLinkPowerAvailable", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForMotor {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForMotor", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForMotorModule {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForMotorModule", resourceCulture);
            }
        }
        
        public static string ID_ApplicationRequirementsForNMotors {
            get {
                return ResourceManager.GetString("ID_ApplicationRequirementsForNMotors", resourceCulture);
            }
        }
        
        public static string ID_Area_SqrCentiMeter {
            get {
                return ResourceManager.GetString("ID_Area_SqrCentiMeter", resourceCulture);
            }
        }
        
        public static string ID_Area_SqrMeter {
            get {
                return ResourceManager.GetString("ID_Area_SqrMeter", resourceCulture);
            }
        }
        
        public static string ID_Area_SqrMiliMeter {
            get {
                return ResourceManager.GetString("ID_Area_SqrMiliMeter", resourceCulture);
            }
        }
        
        public static string ID_Articlenumber {
            get {
                return ResourceManager.GetString("ID_Articlenumber", resourceCulture);
            }
        }
        
        public static string ID_Assign_All_Axes {
            get {
                return ResourceManager.GetString("ID_Assign_All_Axes", resourceCulture);
            }
        }
        
        public static string ID_Assign_All_Axes_Tooltip {
            get {
                return ResourceManager.GetString("ID_Assign_All_Axes_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_Assign_List_Tooltip {
            get {
                return ResourceManager.GetString("ID_Assign_List_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_AssignAll_Drive_Objects_Tooltip {
            get {
                return ResourceManager.GetString("ID_AssignAll_Drive_Objects_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_AssignAxis {
            get {
                return ResourceManager.GetString("ID_AssignAxis", resourceCulture);
            }
        }
        
        public static string ID_AssignmentCPUController {
            get {
                return ResourceManager.GetString("ID_AssignmentCPUController", resourceCulture);
            }
        }
        
        public static string ID_AtSpeed {
            get {
                return ResourceManager.GetString("ID_AtSpeed", resourceCulture);
            }
        }
        
        public static string ID_AttractionForce {
            get {
                return ResourceManager.GetString("ID_AttractionForce", resourceCulture);
            }
        }
        
        public static string ID_AttractionForce_symbol {
            get {
                return ResourceManager.GetString("ID_AttractionForce_symbol", resourceCulture);
            }
        }
        
        public static string ID_AttractionForce_tooltip {
            get {
                return ResourceManager.GetString("ID_AttractionForce_tooltip", resourceCulture);
            }
        }
        
        public static string ID_AuxiliaryCurrentConsumption {
            get {
                return ResourceManager.GetString("ID_AuxiliaryCurrentConsumption", resourceCulture);
            }
        }
        
        public static string ID_Available {
            get {
                return ResourceManager.GetString("ID_Available", resourceCulture);
            }
        }
        
        public static string ID_Available_traversing_distance {
            get {
                return ResourceManager.GetString("ID_Available_traversing_distance", resourceCulture);
            }
        }
        
        public static string ID_AvailableForce {
            get {
                return ResourceManager.GetString("ID_AvailableForce", resourceCulture);
            }
        }
        
        public static string ID_AvailableFreqConvs {
            get {
                return ResourceManager.GetString("ID_AvailableFreqConvs", resourceCulture);
            }
        }
        
        public static string ID_AvailableGearedMotors {
            get {
                return ResourceManager.GetString("ID_AvailableGearedMotors", resourceCulture);
            }
        }
        
        public static string ID_AvailableLineModules {
            get {
                return ResourceManager.GetString("ID_AvailableLineModules", resourceCulture);
            }
        }
        
        public static string ID_AvailableMomos {
            get {
                return ResourceManager.GetString("ID_AvailableMomos", resourceCulture);
            }
        }
        
        public static string ID_AvailableMotors {
            get {
                return ResourceManager.GetString("ID_AvailableMotors", resourceCulture);
            }
        }
        
        public static string ID_AvailableOutputTorque {
            get {
                return ResourceManager.GetString("ID_AvailableOutputTorque", resourceCulture);
            }
        }
        
        public static string ID_AverageSpeed {
            get {
                return ResourceManager.GetString("ID_AverageSpeed", resourceCulture);
            }
        }
        
        public static string ID_Axis {
            get {
                return ResourceManager.GetString("ID_Axis", resourceCulture);
            }
        }
        
        public static string ID_Axis_Configuration {
            get {
                return ResourceManager.GetString("ID_Axis_Configuration", resourceCulture);
            }
        }
        
        public static string ID_Axis_LoadDristribution_TabTitle {
            get {
                return ResourceManager.GetString("ID_Axis_LoadDristribution_TabTitle", resourceCulture);
            }
        }
        
        public static string ID_Axis_MotionControl {
            get {
                return ResourceManager.GetString("ID_Axis_MotionControl", resourceCulture);
            }
        }
        
        public static string ID_Axis_PortfolioSelection {
            get {
                return ResourceManager.GetString("ID_Axis_PortfolioSelection", resourceCulture);
            }
        }
        
        public static string ID_AxisCableConnectionErrorOccurred {
            get {
                return ResourceManager.GetString("ID_AxisCableConnectionErrorOccurred", resourceCulture);
            }
        }
        
        public static string ID_AxisCableOverview {
            get {
                return ResourceManager.GetString("ID_AxisCableOverview", resourceCulture);
            }
        }
        
        public static string ID_AxisCatalog_AddToAxis_Disabled {
            get {
                return ResourceManager.GetString("ID_AxisCatalog_AddToAxis_Disabled", resourceCulture);
            }
        }
        
        public static string ID_AxisCatalog_AddToAxis_Enabled {
            get {
                return ResourceManager.GetString("ID_AxisCatalog_AddToAxis_Enabled", resourceCulture);
            }
        }
        
        public static string ID_AxisCatalog_Converters {
            get {
                return ResourceManager.GetString("ID_AxisCatalog_Converters", resourceCulture);
            }
        }
        
        public static string ID_AxisCatalog_Loads {
            get {
                return ResourceManager.GetString("ID_AxisCatalog_Loads", resourceCulture);
            }
        }
        
        public static string ID_AxisCatalog_Motors {
            get {
                return ResourceManager.GetString("ID_AxisCatalog_Motors", resourceCulture);
            }
        }
        
        public static string ID_AxisCatalog_OneAxisConverters {
            get {
                return ResourceManager.GetString("ID_AxisCatalog_OneAxisConverters", resourceCulture);
            }
        }
        
        public static string ID_AxisCatalog_SynchronousMotors {
            get {
                return ResourceManager.GetString("ID_AxisCatalog_SynchronousMotors", resourceCulture);
            }
        }
        
        public static string ID_AxisClickToSeeDetails {
            get {
                return ResourceManager.GetString("ID_AxisClickToSeeDetails", resourceCulture);
            }
        }
        
        public static string ID_AxisId_List_Tooltip {
            get {
                return ResourceManager.GetString("ID_AxisId_List_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_AxisNotes {
            get {
                return ResourceManager.GetString("ID_AxisNotes", resourceCulture);
            }
        }
        
        public static string ID_AxisType_NcFeed {
            get {
                return ResourceManager.GetString("ID_AxisType_NcFeed", resourceCulture);
            }
        }
        
        public static string ID_AxisType_NcSpindle {
            get {
                return ResourceManager.GetString("ID_AxisType_NcSpindle", resourceCulture);
            }
        }
        
        public static string ID_Backlash {
            get {
                return ResourceManager.GetString("ID_Backlash", resourceCulture);
            }
        }
        
        public static string ID_Backlash_arcmin {
            get {
                return ResourceManager.GetString("ID_Backlash_arcmin", resourceCulture);
            }
        }
        
        public static string ID_Bad_LoadCycleCsvFormat {
            get {
                return ResourceManager.GetString("ID_Bad_LoadCycleCsvFormat", resourceCulture);
            }
        }
        
        public static string ID_Bad_LoadCycleXmlCannotLoadFile {
            get {
                return ResourceManager.GetString("ID_Bad_LoadCycleXmlCannotLoadFile", resourceCulture);
            }
        }
        
        public static string ID_Bad_LoadCycleXmlFormat {
            get {
                return ResourceManager.GetString("ID_Bad_LoadCycleXmlFormat", resourceCulture);
            }
        }
        
        public static string ID_BaseLoad_Power {
            get {
                return ResourceManager.GetString("ID_BaseLoad_Power", resourceCulture);
            }
        }
        
        public static string ID_BaseLoad_Torque {
            get {
                return ResourceManager.GetString("ID_BaseLoad_Torque", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadForceFactor {
            get {
                return ResourceManager.GetString("ID_BaseLoadForceFactor", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadForceFactorTooltip {
            get {
                return ResourceManager.GetString("ID_BaseLoadForceFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadSpeedFactor {
            get {
                return ResourceManager.GetString("ID_BaseLoadSpeedFactor", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadSpeedFactorTooltip {
            get {
                return ResourceManager.GetString("ID_BaseLoadSpeedFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadTorqueFactor {
            get {
                return ResourceManager.GetString("ID_BaseLoadTorqueFactor", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadTorqueFactorTooltip {
            get {
                return ResourceManager.GetString("ID_BaseLoadTorqueFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadVelocityFactor {
            get {
                return ResourceManager.GetString("ID_BaseLoadVelocityFactor", resourceCulture);
            }
        }
        
        public static string ID_BaseLoadVelocityFactorTooltip {
            get {
                return ResourceManager.GetString("ID_BaseLoadVelocityFactorTooltip", resourceCulture);
            }
        }
        
        public static string ID_BasetypeDeratedTooltip {
            get {
                return ResourceManager.GetString("ID_BasetypeDeratedTooltip", resourceCulture);
            }
        }
        
        public static string ID_BasicCable {
            get {
                return ResourceManager.GetString("ID_BasicCable", resourceCulture);
            }
        }
        
        public static string ID_Bearing_Lifetime_OutputShaft_Tooltip {
            get {
                return ResourceManager.GetString("ID_Bearing_Lifetime_OutputShaft_Tooltip", resourceCulture);
            }
        }
    }
}
