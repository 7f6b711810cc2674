namespace Shared.Common.UI.Resources {
    using System;
    
    
    public partial class UITexts {
        
        /// <summary>
        ///   Looks up a localized string similar to Delete motor module.
        /// </summary>
        public static string ID_DeleteMotorModule {
            get {
                return ResourceManager.GetString("ID_DeleteMotorModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete selected drive.
        /// </summary>
        public static string ID_DeleteSelectedDriveSystem {
            get {
                return ResourceManager.GetString("ID_DeleteSelectedDriveSystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delta angle.
        /// </summary>
        public static string ID_Delta_Angle {
            get {
                return ResourceManager.GetString("ID_Delta_Angle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to g/cm³.
        /// </summary>
        public static string ID_Density_g_per_CubCentiMeter {
            get {
                return ResourceManager.GetString("ID_Density_g_per_CubCentiMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to g/dm³.
        /// </summary>
        public static string ID_Density_g_per_CubDeciMeter {
            get {
                return ResourceManager.GetString("ID_Density_g_per_CubDeciMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to g/m³.
        /// </summary>
        public static string ID_Density_g_per_CubMeter {
            get {
                return ResourceManager.GetString("ID_Density_g_per_CubMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kg/cm³.
        /// </summary>
        public static string ID_Density_kg_per_CubCentiMeter {
            get {
                return ResourceManager.GetString("ID_Density_kg_per_CubCentiMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kg/dm³.
        /// </summary>
        public static string ID_Density_kg_per_CubDeciMeter {
            get {
                return ResourceManager.GetString("ID_Density_kg_per_CubDeciMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kg/m³.
        /// </summary>
        public static string ID_Density_kg_per_CubMeter {
            get {
                return ResourceManager.GetString("ID_Density_kg_per_CubMeter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Depth.
        /// </summary>
        public static string ID_Depth {
            get {
                return ResourceManager.GetString("ID_Depth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Derated.
        /// </summary>
        public static string ID_Derated {
            get {
                return ResourceManager.GetString("ID_Derated", resourceCulture);
            }
        }
        
        public static string ID_DeratedIconTooltip {
            get {
                return ResourceManager.GetString("ID_DeratedIconTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Torque data derated due to current ambient and installation conditions.
        /// </summary>
        public static string ID_DeratedUnderCurrentEnvConditionsAndOptions {
            get {
                return ResourceManager.GetString("ID_DeratedUnderCurrentEnvConditionsAndOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 
        ///The torque data is derated due to ambient and installation conditions-
        ///* Motor mains voltage: {0} V (MDS: {1} V)
        ///* Installation altitude above sea level: {2} m (MDS: {3} m)
        ///* Ambient temperature: {4} °C (MDS: {5} °C)
        ///* Current value of converter operating temperature variation: {6} (MDS: {7})
        ///* Type of cooling selected: {8} (MDS: {9})
        ///* {10} (MDS: {11}) [rest of string was truncated]&quot;;.
        /// </summary>
        public static string ID_DeratingIconTooltip {
            get {
                return ResourceManager.GetString("ID_DeratingIconTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 
        ///The torque data is derated due to temperature, altitude and output frequency of drive-
        ///* Motor mains voltage: {0} V (MDS: {1} V)
        ///* Installation altitude above sea level: {2} m (MDS: {3} m)
        ///* Ambient temperature: {4} °C (MDS: {5} °C)
        ///* Current value of converter operating temperature variation: {6} (MDS: {7})
        ///* Type of cooling selected: {8} (MDS: {9})
        ///* Desired torque output frequency for converters operating in the combined torque operating mode: {10} Hz (MDS: {11} Hz).
        /// </summary>
        public static string ID_DeratingIconTooltip_OutputFrequency {
            get {
                return ResourceManager.GetString("ID_DeratingIconTooltip_OutputFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Derive from article order number.
        /// </summary>
        public static string ID_DeriveFromArticleOrderNumber {
            get {
                return ResourceManager.GetString("ID_DeriveFromArticleOrderNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string ID_Description {
            get {
                return ResourceManager.GetString("ID_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Design according to VDI.
        /// </summary>
        public static string ID_DesignAccordingVDI {
            get {
                return ResourceManager.GetString("ID_DesignAccordingVDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to More details.
        /// </summary>
        public static string ID_Details {
            get {
                return ResourceManager.GetString("ID_Details", resourceCulture);
            }
        }
        
        public static string ID_DetailsAndOptions {
            get {
                return ResourceManager.GetString("ID_DetailsAndOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual mass moment of inertia seen from the motor side.
        /// </summary>
        public static string ID_DetailsView_Inertia_ToolTip_Actual {
            get {
                return ResourceManager.GetString("ID_DetailsView_Inertia_ToolTip_Actual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass moment of inertia seen from the motor side.
        /// </summary>
        public static string ID_DetalisView_Inertia_ToolTip_Basic {
            get {
                return ResourceManager.GetString("ID_DetalisView_Inertia_ToolTip_Basic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Properties.
        /// </summary>
        public static string ID_DeviceProperties {
            get {
                return ResourceManager.GetString("ID_DeviceProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diagram.
        /// </summary>
        public static string ID_Diagram {
            get {
                return ResourceManager.GetString("ID_Diagram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addition of connection cables to the brake.
        /// </summary>
        public static string ID_DialgHeader_BrakeConnection {
            get {
                return ResourceManager.GetString("ID_DialgHeader_BrakeConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addition of connection cables to the motor data sensor 1.
        /// </summary>
        public static string ID_DialgHeader_Dms1Connection {
            get {
                return ResourceManager.GetString("ID_DialgHeader_Dms1Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addition of connection cables to the motor data sensor 2.
        /// </summary>
        public static string ID_DialgHeader_Dms2Connection {
            get {
                return ResourceManager.GetString("ID_DialgHeader_Dms2Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addition of connection cables to the DQ interface.
        /// </summary>
        public static string ID_DialgHeader_DqConnection {
            get {
                return ResourceManager.GetString("ID_DialgHeader_DqConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addition of power connection cables.
        /// </summary>
        public static string ID_DialgHeader_PowerConnection {
            get {
                return ResourceManager.GetString("ID_DialgHeader_PowerConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addition of signal connection cables.
        /// </summary>
        public static string ID_DialgHeader_SignalConnection {
            get {
                return ResourceManager.GetString("ID_DialgHeader_SignalConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Addition of connection cables to the temperature sensor.
        /// </summary>
        public static string ID_DialgHeader_TemperatureConnection {
            get {
                return ResourceManager.GetString("ID_DialgHeader_TemperatureConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resolve conflicts with deleted articles.
        /// </summary>
        public static string ID_DialogHeader4UpdateArticles {
            get {
                return ResourceManager.GetString("ID_DialogHeader4UpdateArticles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Diameter.
        /// </summary>
        public static string ID_Diameter {
            get {
                return ResourceManager.GetString("ID_Diameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension.
        /// </summary>
        public static string ID_Dimension {
            get {
                return ResourceManager.GetString("ID_Dimension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inertia ratio.
        /// </summary>
        public static string ID_Dimensioning_Inertia_Ratio_Limit {
            get {
                return ResourceManager.GetString("ID_Dimensioning_Inertia_Ratio_Limit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimensioning specifications.
        /// </summary>
        public static string ID_Dimensioning_Specifications {
            get {
                return ResourceManager.GetString("ID_Dimensioning_Specifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customise dimensioning criteria.
        /// </summary>
        public static string ID_DimensioningCriteria {
            get {
                return ResourceManager.GetString("ID_DimensioningCriteria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimensioning Requirements for Line Module.
        /// </summary>
        public static string ID_DimensioningRequirementsForLineModuleNoLineModuleSelected {
            get {
                return ResourceManager.GetString("ID_DimensioningRequirementsForLineModuleNoLineModuleSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dimension with {0}.
        /// </summary>
        public static string ID_DimensionWith {
            get {
                return ResourceManager.GetString("ID_DimensionWith", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direction.
        /// </summary>
        public static string ID_Direction {
            get {
                return ResourceManager.GetString("ID_Direction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Down.
        /// </summary>
        public static string ID_Direction_LinearDown {
            get {
                return ResourceManager.GetString("ID_Direction_LinearDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-D.
        /// </summary>
        public static string ID_Direction_LinearDown_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearDown_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Down Left.
        /// </summary>
        public static string ID_Direction_LinearDownLeft {
            get {
                return ResourceManager.GetString("ID_Direction_LinearDownLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-DL.
        /// </summary>
        public static string ID_Direction_LinearDownLeft_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearDownLeft_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Down Right.
        /// </summary>
        public static string ID_Direction_LinearDownRight {
            get {
                return ResourceManager.GetString("ID_Direction_LinearDownRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-DR.
        /// </summary>
        public static string ID_Direction_LinearDownRight_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearDownRight_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Left.
        /// </summary>
        public static string ID_Direction_LinearLeft {
            get {
                return ResourceManager.GetString("ID_Direction_LinearLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-L.
        /// </summary>
        public static string ID_Direction_LinearLeft_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearLeft_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Right.
        /// </summary>
        public static string ID_Direction_LinearRight {
            get {
                return ResourceManager.GetString("ID_Direction_LinearRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-R.
        /// </summary>
        public static string ID_Direction_LinearRight_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearRight_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Up.
        /// </summary>
        public static string ID_Direction_LinearUp {
            get {
                return ResourceManager.GetString("ID_Direction_LinearUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-U.
        /// </summary>
        public static string ID_Direction_LinearUp_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearUp_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Up Left.
        /// </summary>
        public static string ID_Direction_LinearUpLeft {
            get {
                return ResourceManager.GetString("ID_Direction_LinearUpLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-UL.
        /// </summary>
        public static string ID_Direction_LinearUpLeft_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearUpLeft_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Linear - Up Right.
        /// </summary>
        public static string ID_Direction_LinearUpRight {
            get {
                return ResourceManager.GetString("ID_Direction_LinearUpRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to L-UR.
        /// </summary>
        public static string ID_Direction_LinearUpRight_Short {
            get {
                return ResourceManager.GetString("ID_Direction_LinearUpRight_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotary - CCW.
        /// </summary>
        public static string ID_Direction_RotaryCCW {
            get {
                return ResourceManager.GetString("ID_Direction_RotaryCCW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R-CCW.
        /// </summary>
        public static string ID_Direction_RotaryCCW_Short {
            get {
                return ResourceManager.GetString("ID_Direction_RotaryCCW_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rotary - CW.
        /// </summary>
        public static string ID_Direction_RotaryCW {
            get {
                return ResourceManager.GetString("ID_Direction_RotaryCW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to R-CW.
        /// </summary>
        public static string ID_Direction_RotaryCW_Short {
            get {
                return ResourceManager.GetString("ID_Direction_RotaryCW_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Click arrow buttons to select the direction of a linear object..
        /// </summary>
        public static string ID_Direction_ToolTip {
            get {
                return ResourceManager.GetString("ID_Direction_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This tooltip will automatically close in 10 seconds.
        /// </summary>
        public static string ID_Direction_ToolTip_Click {
            get {
                return ResourceManager.GetString("ID_Direction_ToolTip_Click", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct measurement encoder 1.
        /// </summary>
        public static string ID_DirectMachineEncoder1 {
            get {
                return ResourceManager.GetString("ID_DirectMachineEncoder1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Direct measurement encoder 2.
        /// </summary>
        public static string ID_DirectMachineEncoder2 {
            get {
                return ResourceManager.GetString("ID_DirectMachineEncoder2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Discretized torque value contains gap more than {0} nm.
        /// </summary>
        public static string ID_Discretized_Curve_Error {
            get {
                return ResourceManager.GetString("ID_Discretized_Curve_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance from the base to the busbar center.
        /// </summary>
        public static string ID_Distance {
            get {
                return ResourceManager.GetString("ID_Distance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance (m).
        /// </summary>
        public static string ID_Distance_meter {
            get {
                return ResourceManager.GetString("ID_Distance_meter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Distance (s).
        /// </summary>
        public static string ID_Distance_s {
            get {
                return ResourceManager.GetString("ID_Distance_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I do not&lt;br&gt;require signal cables.
        /// </summary>
        public static string ID_DoNotOrderSignalCables {
            get {
                return ResourceManager.GetString("ID_DoNotOrderSignalCables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double motor module is not supported. However, you can download your drive configuration as a .mix file for feasibility check in SINAMICS Startdrive.
        /// </summary>
        public static string ID_DoubleMotorModule_SuitabilityIconTooltip {
            get {
                return ResourceManager.GetString("ID_DoubleMotorModule_SuitabilityIconTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional articles.
        /// </summary>
        public static string ID_DqEditor_AdditionalArticle_Configurator_Title {
            get {
                return ResourceManager.GetString("ID_DqEditor_AdditionalArticle_Configurator_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure connection.
        /// </summary>
        public static string ID_DqEditor_Connection_Configurator_Title {
            get {
                return ResourceManager.GetString("ID_DqEditor_Connection_Configurator_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power supply via 24 V terminal.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_24VCores {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_24VCores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other options.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_ConnectionHeader {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_ConnectionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connection type.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_ConnectionType {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_ConnectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_Length {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Module-side cable end.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_ModuleEnd {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_ModuleEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor-side cable end.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_MotorEnd {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_MotorEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nearest available length [m].
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_NearestAvailableLength {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_NearestAvailableLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_Product {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_Product", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length and resulting product.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_ResultingProductHeader {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_ResultingProductHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rigid or flexible.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticleConfigurator_TrailingType {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticleConfigurator_TrailingType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Button_Add {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Button_Add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add article by configurator.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Button_AddByCableConfigurator {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Button_AddByCableConfigurator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional articles.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Group_name {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Group_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add additional articles by order number.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Input_AddByOrderNumber {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Input_AddByOrderNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No control unit is available in the drive system.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Message_NoControlUnitIsAvailable {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Message_NoControlUnitIsAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comment.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Table_Comment_Header {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Table_Comment_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Table_Description_Header {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Table_Description_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Length(m).
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Table_Length_Header {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Table_Length_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Article order number.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Table_OrderNumber_Header {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Table_OrderNumber_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ambiguous order number. Please add article by configurator.
        /// </summary>
        public static string ID_DriveCliq_AdditionalArticles_Wrong_OrderNumber {
            get {
                return ResourceManager.GetString("ID_DriveCliq_AdditionalArticles_Wrong_OrderNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bundled.
        /// </summary>
        public static string ID_DriveCliq_Bundled {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Bundled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete all connections.
        /// </summary>
        public static string ID_DriveCliq_Button_DeleteAllConnections {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Button_DeleteAllConnections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate topology.
        /// </summary>
        public static string ID_DriveCliq_Button_GenerateTopology {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Button_GenerateTopology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generate drive-object topology automatically based on a chain topology with recommended cables.
        /// </summary>
        public static string ID_DriveCliq_Button_GenerateTopology_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Button_GenerateTopology_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connect the drive objects in the required order.
        ///By default, free Push-Pull connectors are shown at the relevant ports. In the case of devices that require a DRIVE-CLiQ cable to be permanently connected (for example, the SMC10), the relevant connector is already shown on the page.
        ///Within a DRIVE-CLiQ line, only the last component must be terminated with a free DRIVE-CLiQ connector or terminators (6SL3074-0AA00-0AA0).
        ///
        ///Two outputs may not be cross-connected with each other.
        ///As part of the topolog [rest of string was truncated]&quot;;.
        /// </summary>
        public static string ID_DriveCliq_CableConnectionHint {
            get {
                return ResourceManager.GetString("ID_DriveCliq_CableConnectionHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recommended length {0} m based on distance.
        /// </summary>
        public static string ID_DriveCliq_Connection_RecommendedLength {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Connection_RecommendedLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connections.
        /// </summary>
        public static string ID_DriveCliq_Connections_Group_name {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Connections_Group_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CU {0} can be selected for multi-axis drive systems between {1} and {2}.
        /// </summary>
        public static string ID_DriveCliq_ControlUnit_Selection_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveCliq_ControlUnit_Selection_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Individual order.
        /// </summary>
        public static string ID_DriveCliq_CustomCable_Default_Description {
            get {
                return ResourceManager.GetString("ID_DriveCliq_CustomCable_Default_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ALM.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_ALM {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_ALM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Active Line Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_ALM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_ALM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BLM.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_BLM {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_BLM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Basic Line Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_BLM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_BLM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CIM.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CIM {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CIM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Communication Interface Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CIM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CIM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CU.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control Unit.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CU250S-2.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU250S_2 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU250S_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control Unit 250S-2.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU250S_2_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU250S_2_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CU305.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU305 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU305", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control Unit 305.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU305_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU305_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CU310-2.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU310_2 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU310_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control Unit 310-2.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CU310_2_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CU310_2_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CUI.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CUI {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CUI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control Unit Interface Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_CUI_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_CUI_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMC20.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_DMC20 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_DMC20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DME20.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_DME20 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_DME20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DMM.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_DMM {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_DMM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Double Motor Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_DMM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_DMM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DQE.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_DQE {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_DQE", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_DeviceType_DQE_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_DQE_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to G220.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_G220 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_G220", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_DeviceType_G220_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_G220_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hub.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_Hub_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_Hub_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to NX.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_NX {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_NX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SINAMICS NX.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_NX_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_NX_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CU320-2 CMP.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_S120_CU320_2_ConverterMounted {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_S120_CU320_2_ConverterMounted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Control Unit 320-2 Converter Mounted.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_S120_CU320_2_ConverterMounted_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_S120_CU320_2_ConverterMounted_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SINAMICS S210.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_S210 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_S210", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SINAMICS S210.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_S210_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_S210_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SLM.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SLM {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SLM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smart Line Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SLM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SLM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMC.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SMC {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SMC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Module Cabinet.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SMC_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SMC_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SME.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SME {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SME", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_DeviceType_SME_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SME_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMI.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SMI {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SMI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Module Integrated.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SMI_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SMI_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMM.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SMM {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SMM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sensor Module Motor.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_SMM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_SMM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Terminal Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TM120.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM120 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM120", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TM15.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM15 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TM15DI/DO.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM15_DIDO {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM15_DIDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TM150.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM150 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM150", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TM31.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM31 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TM41.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM41 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to TM54F.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_TM54F {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_TM54F", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VSM.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_VSM {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_VSM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Voltage Sensing Module.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_VSM_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_VSM_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to VSM10.
        /// </summary>
        public static string ID_DriveCliq_DeviceType_VSM10 {
            get {
                return ResourceManager.GetString("ID_DriveCliq_DeviceType_VSM10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Specify DQ topology.
        /// </summary>
        public static string ID_DriveCliq_GotoDqTopology {
            get {
                return ResourceManager.GetString("ID_DriveCliq_GotoDqTopology", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hubs.
        /// </summary>
        public static string ID_DriveCliq_Hubs_Group_name {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Hubs_Group_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DRIVE-CLiQ port pair is invalid.
        /// </summary>
        public static string ID_DriveCliq_InvalidConnection_Suitability {
            get {
                return ResourceManager.GetString("ID_DriveCliq_InvalidConnection_Suitability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CU {0} does not support connection with a motor/external encoder.
        /// </summary>
        public static string ID_DriveCliq_Message_ControlUnitTypeNotSupported {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Message_ControlUnitTypeNotSupported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DRIVE-CLiQ port pair is incompatible.
        /// </summary>
        public static string ID_DriveCliq_MissingEndpoint_Suitability {
            get {
                return ResourceManager.GetString("ID_DriveCliq_MissingEndpoint_Suitability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motor.
        /// </summary>
        public static string ID_DriveCliq_Motor {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Motor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1LE1001 / 1LA7.
        /// </summary>
        public static string ID_DriveCliq_Motor_Full {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Motor_Full", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple DQ port usage is unsupported.
        /// </summary>
        public static string ID_DriveCliq_MultipleDqPortUse_Suitability {
            get {
                return ResourceManager.GetString("ID_DriveCliq_MultipleDqPortUse_Suitability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port connected to {0}.
        /// </summary>
        public static string ID_DriveCliq_Port_ConnectedTo_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Port_ConnectedTo_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Port cannot be used because CUI {0} is allocated in the topology..
        /// </summary>
        public static string ID_DriveCliq_Port_ReservedForCui_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Port_ReservedForCui_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recommended length: {0} m.
        /// </summary>
        public static string ID_DriveCliq_RecommendedCable_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveCliq_RecommendedCable_Tooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The drive system should contain only one Control Unit.
        /// </summary>
        public static string ID_DriveCliq_Rules_DriveObjectsCUNumber {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_DriveObjectsCUNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each drive object must have 2 free DRIVE-CLiQ ports for connection.
        /// </summary>
        public static string ID_DriveCliq_Rules_DriveObjectsPortNumber {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_DriveObjectsPortNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DRIVE-CLiQ Topology Rules.
        /// </summary>
        public static string ID_DriveCliq_Rules_Heder {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_Heder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of DRIVE-CLiQ Hub Modules should be less than or equal to 3.
        /// </summary>
        public static string ID_DriveCliq_Rules_HubMoulesNumber {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_HubMoulesNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cyclic topology is not possible.
        /// </summary>
        public static string ID_DriveCliq_Rules_NoCycle {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_NoCycle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Note that the topology has unused DRIVE-CLiQ ports. Make sure that each DRIVE-CLiQ port is connected to another port so that it has a valid topology.
        /// </summary>
        public static string ID_DriveCliq_Rules_NoIslands {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_NoIslands", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Each Safety axes should have valid CU port number(1 to 4).
        /// </summary>
        public static string ID_DriveCliq_Rules_SafetyAxesPortNumber {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_SafetyAxesPortNumber", resourceCulture);
            }
        }
    }
}
