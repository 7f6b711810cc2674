namespace Shared.Common.UI.Resources {
    public partial class UITexts {
        
        public static string ID_DriveCliq_Rules_TM54FPosition {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Rules_TM54FPosition", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_ServoMix_Suitability {
            get {
                return ResourceManager.GetString("ID_DriveCliq_ServoMix_Suitability", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_ShortCable_Suitability {
            get {
                return ResourceManager.GetString("ID_DriveCliq_ShortCable_Suitability", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_SocketMismatch_Suitability {
            get {
                return ResourceManager.GetString("ID_DriveCliq_SocketMismatch_Suitability", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Suitabilty_Wiring {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Suitabilty_Wiring", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Suitabilty_Wiring_Complete_Text {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Suitabilty_Wiring_Complete_Text", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Topology_Generate_Popup_Header {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Topology_Generate_Popup_Header", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Topology_Generate_Popup_Text {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Topology_Generate_Popup_Text", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Topology_Group_name {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Topology_Group_name", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Topology_Not_Available {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Topology_Not_Available", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Topology_SelectControlUnit {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Topology_SelectControlUnit", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq_Topology_Tab_Title {
            get {
                return ResourceManager.GetString("ID_DriveCliq_Topology_Tab_Title", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq24VCores_With {
            get {
                return ResourceManager.GetString("ID_DriveCliq24VCores_With", resourceCulture);
            }
        }
        
        public static string ID_DriveCliq24VCores_Without {
            get {
                return ResourceManager.GetString("ID_DriveCliq24VCores_Without", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqCable_1stExtension {
            get {
                return ResourceManager.GetString("ID_DriveCliqCable_1stExtension", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqCable_2ndExtension {
            get {
                return ResourceManager.GetString("ID_DriveCliqCable_2ndExtension", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqCable_BasicCable {
            get {
                return ResourceManager.GetString("ID_DriveCliqCable_BasicCable", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqCable_CabinetWall {
            get {
                return ResourceManager.GetString("ID_DriveCliqCable_CabinetWall", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnection_Device {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnection_Device", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnection_ModuleEnd {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnection_ModuleEnd", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnection_MotorEnd {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnection_MotorEnd", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnection_Port {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnection_Port", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_BasicCable {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_BasicCable", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_ConnectionPointCompensation {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_ConnectionPointCompensation", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_EffectiveCableLength {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_EffectiveCableLength", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_EffectiveLengthFormula {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_EffectiveLengthFormula", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_FirstExtensionCable {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_FirstExtensionCable", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_LengthCheck {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_LengthCheck", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_MinLength {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_MinLength", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_PermissibleCableLength {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_PermissibleCableLength", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_ResultingProductsHeader {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_ResultingProductsHeader", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnections_SecondExtensionCable {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnections_SecondExtensionCable", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionsTable_Button_AddConnection {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionsTable_Button_AddConnection", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionsTable_Header_CableLength {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionsTable_Header_CableLength", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionsTable_Header_ModuleEnd {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionsTable_Header_ModuleEnd", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionsTable_Header_MotorEnd {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionsTable_Header_MotorEnd", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionsTable_Header_Nr {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionsTable_Header_Nr", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionsTable_Header_Port {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionsTable_Header_Port", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionsTable_MissingEndpoint {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionsTable_MissingEndpoint", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionType_Cable {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionType_Cable", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnectionType_Other {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnectionType_Other", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_CabinetBushingM12 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_CabinetBushingM12", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_CabinetBushingRJ45 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_CabinetBushingRJ45", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_DqCouplingRJ45 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_DqCouplingRJ45", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_HighFrequencyClamp {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_HighFrequencyClamp", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_IXPlugIP20 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_IXPlugIP20", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_IXSocketIP20 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_IXSocketIP20", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_M12PlugIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_M12PlugIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_M12SocketIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_M12SocketIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_M17FullThreadPlugIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_M17FullThreadPlugIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_M17FullThreadSocketIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_M17FullThreadSocketIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_M17SpeedConnectPlugIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_M17SpeedConnectPlugIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_M17SpeedConnectSocketIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_M17SpeedConnectSocketIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_MountingFlangeM17 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_MountingFlangeM17", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_RJ45PlugIP20 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_RJ45PlugIP20", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_RJ45PlugIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_RJ45PlugIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_RJ45SocketIP20 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_RJ45SocketIP20", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqConnector_RJ45SocketIP67 {
            get {
                return ResourceManager.GetString("ID_DriveCliqConnector_RJ45SocketIP67", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHub_DeviceNameTemplate {
            get {
                return ResourceManager.GetString("ID_DriveCliqHub_DeviceNameTemplate", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHubs_AddDriveCliqHub {
            get {
                return ResourceManager.GetString("ID_DriveCliqHubs_AddDriveCliqHub", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHubs_Header_Comment {
            get {
                return ResourceManager.GetString("ID_DriveCliqHubs_Header_Comment", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHubs_Header_Description {
            get {
                return ResourceManager.GetString("ID_DriveCliqHubs_Header_Description", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHubs_Header_Name {
            get {
                return ResourceManager.GetString("ID_DriveCliqHubs_Header_Name", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHubs_Header_OrderNumber {
            get {
                return ResourceManager.GetString("ID_DriveCliqHubs_Header_OrderNumber", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHubs_Header_Type {
            get {
                return ResourceManager.GetString("ID_DriveCliqHubs_Header_Type", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqHubs_Title {
            get {
                return ResourceManager.GetString("ID_DriveCliqHubs_Title", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqTopology_SetAllRecommendedCable {
            get {
                return ResourceManager.GetString("ID_DriveCliqTopology_SetAllRecommendedCable", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqTopology_SetAllRecommendedCable_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveCliqTopology_SetAllRecommendedCable_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqTrailingTypes_Fixed {
            get {
                return ResourceManager.GetString("ID_DriveCliqTrailingTypes_Fixed", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqTrailingTypes_Trailing {
            get {
                return ResourceManager.GetString("ID_DriveCliqTrailingTypes_Trailing", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidation_Info_Message {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidation_Info_Message", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_CycleInTopology {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_CycleInTopology", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_HasIslandInTopology {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_HasIslandInTopology", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_InvalidTM54FCombination {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_InvalidTM54FCombination", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_Max4ExtendedOrAdvancedOnOneLine {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_Max4ExtendedOrAdvancedOnOneLine", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_MaxDriveObjectsCount {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_MaxDriveObjectsCount", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_MaxDriveObjectsCountPerLine {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_MaxDriveObjectsCountPerLine", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_MaxExtendedOrAdvancedSafetyCountExceeded {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_MaxExtendedOrAdvancedSafetyCountExceeded", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_MaxHubCount {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_MaxHubCount", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_ServoHighMixedWithOther {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_ServoHighMixedWithOther", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_SocketTypeMismatch {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_SocketTypeMismatch", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationErrorMessage_UnterminatedConnection {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationErrorMessage_UnterminatedConnection", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationMessage_HasInvalidConnection {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationMessage_HasInvalidConnection", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationMessage_HasWrongCuiNxConnection {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationMessage_HasWrongCuiNxConnection", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationMessage_ShortCable {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationMessage_ShortCable", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationMessage_Title {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationMessage_Title", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationSubMessage_Connection {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationSubMessage_Connection", resourceCulture);
            }
        }
        
        public static string ID_DriveCliqValidationWarningMessage_UnusedDevices {
            get {
                return ResourceManager.GetString("ID_DriveCliqValidationWarningMessage_UnusedDevices", resourceCulture);
            }
        }
        
        public static string ID_DriveControlledAxis {
            get {
                return ResourceManager.GetString("ID_DriveControlledAxis", resourceCulture);
            }
        }
        
        public static string ID_DriveLineUpMax {
            get {
                return ResourceManager.GetString("ID_DriveLineUpMax", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview {
            get {
                return ResourceManager.GetString("ID_DriveOverview", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AddConverter {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AddConverter", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AddDriveSystem {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AddDriveSystem", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AddLoad {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AddLoad", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AddMechanics {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AddMechanics", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AddMoMo {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AddMoMo", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AddMotionProfile {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AddMotionProfile", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AddMotor {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AddMotor", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AssignCpu {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AssignCpu", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AssignCu {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AssignCu", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_AssignDCLink {
            get {
                return ResourceManager.GetString("ID_DriveOverview_AssignDCLink", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_comment_field {
            get {
                return ResourceManager.GetString("ID_DriveOverview_comment_field", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_ContextMenu_Delete {
            get {
                return ResourceManager.GetString("ID_DriveOverview_ContextMenu_Delete", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_ContextMenu_Duplicate {
            get {
                return ResourceManager.GetString("ID_DriveOverview_ContextMenu_Duplicate", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_ContextMenu_Rename {
            get {
                return ResourceManager.GetString("ID_DriveOverview_ContextMenu_Rename", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Controller_Tooltip_Format {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Controller_Tooltip_Format", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_CopyTooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_CopyTooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Create_in_Group {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Create_in_Group", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DcLink_AssignableDcLinks {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DcLink_AssignableDcLinks", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DcLink_AssisgnedDcLinks {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DcLink_AssisgnedDcLinks", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DcLink_NonAssignableDcLinks {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DcLink_NonAssignableDcLinks", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DcLinkPopup_Delete {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DcLinkPopup_Delete", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DcLinkPopup_Navigate {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DcLinkPopup_Navigate", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DcLinkPopup_Unassign {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DcLinkPopup_Unassign", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DialogTab_AxisName {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DialogTab_AxisName", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DialogTab_Dclink_Assigment {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DialogTab_Dclink_Assigment", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DialogTab_General {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DialogTab_General", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DialogTab_MotionControl {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DialogTab_MotionControl", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_DialogTab_Title {
            get {
                return ResourceManager.GetString("ID_DriveOverview_DialogTab_Title", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_EffectiveCurrentLoad {
            get {
                return ResourceManager.GetString("ID_DriveOverview_EffectiveCurrentLoad", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Filter {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Filter", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Filter_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Filter_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_FilterPopupTitle {
            get {
                return ResourceManager.GetString("ID_DriveOverview_FilterPopupTitle", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_header {
            get {
                return ResourceManager.GetString("ID_DriveOverview_header", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_LoadMaxSpeed {
            get {
                return ResourceManager.GetString("ID_DriveOverview_LoadMaxSpeed", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_LoadMaxTorque {
            get {
                return ResourceManager.GetString("ID_DriveOverview_LoadMaxTorque", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_MaximumCurrentLoad {
            get {
                return ResourceManager.GetString("ID_DriveOverview_MaximumCurrentLoad", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_MechanicalSystemTransmissionTooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_MechanicalSystemTransmissionTooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_MotorTransmissionTooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_MotorTransmissionTooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_New_S120_24V_Consumers {
            get {
                return ResourceManager.GetString("ID_DriveOverview_New_S120_24V_Consumers", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_New24VConsumption_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_New24VConsumption_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NewAxis {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NewAxis", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NewAxis_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NewAxis_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NewAxisPopupTitle {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NewAxisPopupTitle", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NewControlElectronics {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NewControlElectronics", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NewControlElectronics_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NewControlElectronics_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NewDCLink {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NewDCLink", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NewDCLink_Tooltip {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NewDCLink_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_NoSelectedAxis {
            get {
                return ResourceManager.GetString("ID_DriveOverview_NoSelectedAxis", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_PredefinedConnection {
            get {
                return ResourceManager.GetString("ID_DriveOverview_PredefinedConnection", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_ProductFilter {
            get {
                return ResourceManager.GetString("ID_DriveOverview_ProductFilter", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_ProjectExport {
            get {
                return ResourceManager.GetString("ID_DriveOverview_ProjectExport", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Rename_AxisName {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Rename_AxisName", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Rename_Title {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Rename_Title", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_SelectActiveGroup {
            get {
                return ResourceManager.GetString("ID_DriveOverview_SelectActiveGroup", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Sort_Controller {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Sort_Controller", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Sort_Dclink {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Sort_Dclink", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Sort_Groups {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Sort_Groups", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_Sort_Standard {
            get {
                return ResourceManager.GetString("ID_DriveOverview_Sort_Standard", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_SortBy {
            get {
                return ResourceManager.GetString("ID_DriveOverview_SortBy", resourceCulture);
            }
        }
        
        public static string ID_DriveOverview_ValueNotAvailable {
            get {
                return ResourceManager.GetString("ID_DriveOverview_ValueNotAvailable", resourceCulture);
            }
        }
        
        public static string ID_DriveSystem {
            get {
                return ResourceManager.GetString("ID_DriveSystem", resourceCulture);
            }
        }
        
        public static string ID_DriveViews {
            get {
                return ResourceManager.GetString("ID_DriveViews", resourceCulture);
            }
        }
        
        public static string ID_DynamicBrakeCheck {
            get {
                return ResourceManager.GetString("ID_DynamicBrakeCheck", resourceCulture);
            }
        }
        
        public static string ID_Earthing_System {
            get {
                return ResourceManager.GetString("ID_Earthing_System", resourceCulture);
            }
        }
        
        public static string ID_ECO_planetary_gearbox {
            get {
                return ResourceManager.GetString("ID_ECO_planetary_gearbox", resourceCulture);
            }
        }
        
        public static string ID_EffectiveCableLength {
            get {
                return ResourceManager.GetString("ID_EffectiveCableLength", resourceCulture);
            }
        }
        
        public static string ID_EffectiveCurrent {
            get {
                return ResourceManager.GetString("ID_EffectiveCurrent", resourceCulture);
            }
        }
        
        public static string ID_EffectiveForceAndAverageVelocity {
            get {
                return ResourceManager.GetString("ID_EffectiveForceAndAverageVelocity", resourceCulture);
            }
        }
        
        public static string ID_EffectivePowerCableLength {
            get {
                return ResourceManager.GetString("ID_EffectivePowerCableLength", resourceCulture);
            }
        }
        
        public static string ID_EffectivePowerCableLength_Tooltip {
            get {
                return ResourceManager.GetString("ID_EffectivePowerCableLength_Tooltip", resourceCulture);
            }
        }
        
        public static string ID_EffectivePowerCableLength_Tooltip_NotPossible {
            get {
                return ResourceManager.GetString("ID_EffectivePowerCableLength_Tooltip_NotPossible", resourceCulture);
            }
        }
        
        public static string ID_EffectivePowerCableLength_Tooltip_Possible {
            get {
                return ResourceManager.GetString("ID_EffectivePowerCableLength_Tooltip_Possible", resourceCulture);
            }
        }
        
        public static string ID_EffectiveTorque {
            get {
                return ResourceManager.GetString("ID_EffectiveTorque", resourceCulture);
            }
        }
        
        public static string ID_EffectiveTorqueAndAverageSpeed {
            get {
                return ResourceManager.GetString("ID_EffectiveTorqueAndAverageSpeed", resourceCulture);
            }
        }
        
        public static string ID_ElectricalBrake_Description_AdditionalAngleOfInclination {
            get {
                return ResourceManager.GetString("ID_ElectricalBrake_Description_AdditionalAngleOfInclination", resourceCulture);
            }
        }
    }
}
