namespace Desktop.Common.Infrastructure.Commons;

/// <summary>
///     Contains device identifiers commmon to different plugins.
/// </summary>
public static class CommonDeviceNames
{
    /// <summary>
    ///     The text id to be used for the "friendly" name of the device related to a <see cref="MotionProfileData" />.
    /// </summary>
    public const string DeviceTypeText_MotionProfile = "ID_LoadSelector_MotionProfile";

    /// <summary>
    ///     The text id to be used for the "friendly" short name of the device related to a  <see cref="MotionProfileData" />.
    /// </summary>
    public const string DeviceTypeShortText_MotionProfile = "ID_LoadSelector_MotionProfile";

    /// <summary>
    ///     The text id to be used as the "friendly" name of the device related to a <see cref="MechanicsData" />.
    /// </summary>
    public const string DeviceTypeText_MechanicalData = "ID_Mechanics";

    /// <summary>
    ///     The text id to be used for the "friendly" short name of the device related to a <see cref="MechanicsData" />.
    /// </summary>
    public const string DeviceTypeShortText_MechanicalData = "ID_Mechanics";

    /// <summary>
    ///     The text id to be used for the "friendly" name of the device related to a <see cref="LoadCycleData" />.
    /// </summary>
    public const string DeviceTypeText_LoadCycle = "ID_LoadCycle";

    /// <summary>
    ///     The text id to be used for the "friendly" short name of the device related to a <see cref="LoadCycleData" />.
    /// </summary>
    public const string DeviceTypeShortText__LoadCycle = "ID_LoadCycle";

    /// <summary>
    ///     The text id to be used for the "friendly" name of the device related to a SpindleWithLoadPoints.
    /// </summary>
    public const string DeviceTypeText_SpindleWithLoadPoints = "Sizer_ID_LoadSelector_SpindleWithLoadPoints";

    /// <summary>
    ///     The text id to be used for the "friendly" short name of the device related to a SpindleWithLoadPoints.
    /// </summary>
    public const string DeviceTypeShortText__SpindleWithLoadPoints = "Sizer_ID_LoadSelector_SpindleWithLoadPoints";

    /// <summary>
    ///     The text id to be used for the "friendly" name of the device related to a <see cref="ConstantLoadData" />.
    /// </summary>
    public const string DeviceTypeText_ConstantLoad = "ID_ConstantLoad";

    /// <summary>
    ///     The text id to be used for the "friendly" short name of the device related to a <see cref="ConstantLoadData" />.
    /// </summary>
    public const string DeviceTypeShortText_ConstantLoad = "ID_ConstantLoad";

    /// <summary>
    ///     The text id to be used for the "friendly" name of the device related to an imported load cycle.
    /// </summary>
    public const string DeviceTypeText_LoadCycleImport = "ID_LoadSelector_LoadCycleImport";

    /// <summary>
    ///     The text id to be used for the "friendly" short name of the device related to an imported load cycle.
    /// </summary>
    public const string DeviceTypeShortText__LoadCycleImport = "ID_LoadSelector_LoadCycleImport";

    /// <summary>
    ///  Represents the text id of the "CatalogueEntryText".
    /// </summary>
    public const string CatalogEntryText = "ID_CatalogEntryText";

    /// <summary>
    ///  Represents the text id of the "CatalogueEntryDescription".
    /// </summary>
    public const string CatalogEntryDescription = "ID_CatalogEntryDescription";

    /// <summary>
    ///     The text id to be used for the "friendly" name of the device related to a load characteristic.
    /// </summary>
    public const string DeviceTypeText_LoadCharacteristic = "ID_LoadCharacteristic";

    /// <summary>
    ///     The text id to be used for the "friendly" short name of the device related to a load characteristic.
    /// </summary>
    public const string DeviceTypeShortText_LoadCharacteristic = "ID_LoadCharacteristic";

    /// <summary>
    ///     The text id to be used to display an input DC Link as device in UI.
    /// </summary>
    public const string DeviceTypeText_DCLink = "ID_DCLink";

    /// <summary>
    ///     The text id to be used to display an input DC Link as device in UI.
    /// </summary>
    public const string DeviceTypeShortText_DCLink = "ID_DCLink";
    
    /// <summary>
    ///     The text id to be used to display control electronics device in UI.
    /// </summary>
    public const string DeviceTypeText_ControlElectronics = "ID_ControlElectronics";

    /// <summary>
    ///     The text id to be used to display control electronics device in UI.
    /// </summary>
    public const string DeviceTypeShortText_ControlElectronics = "ID_ControlElectronics";

    /// <summary>
    ///     The text id to be used to display a control unit device in UI.
    /// </summary>
    public const string DeviceTypeText_ControlUnit = "ID_ControlUnit";

    /// <summary>
    ///      The text id to be used to display control unit device in UI.
    /// </summary>
    public const string DeviceTypeShortText_ControlUnit = "ID_ControlUnit"; 
    
    /// <summary>
    /// Text id used for the 24 V consumer device in the UI. The full name and the short name use
    /// the same text id.
    /// </summary>
    public const string DeviceTypeText_DcLink24V = "ID_S120_24V_consumers";

    /// <summary>
    /// Short-name text id for the 24 V consumer device.
    /// </summary>
    public const string DeviceTypeShortText_DcLink24V = "ID_S120_24V_consumers";
    
    /// <summary>
    ///     The text id to be used to display a CSM as device in UI.
    /// </summary>
    public const string DeviceTypeText_Csm = "Sizer_ID_Csms";

    /// <summary>
    ///     The text id to be used to display a CSM as device in UI.
    /// </summary>
    public const string DeviceTypeShortText_Csm = "Sizer_ID_Csms";
}
