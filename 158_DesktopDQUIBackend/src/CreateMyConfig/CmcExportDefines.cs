namespace Desktop.DQ.UI.Backend.CreateMyConfig;

/// <summary>
/// Declares defines which are needed during DQ CmcExport.
/// </summary>
public static class CmcExportDefines
{
    /// <summary>
    /// XMl version attribute.
    /// </summary>
    public const string XmlVersion = "1.0";

    /// <summary>
    /// XmL encoding attribute.
    /// </summary>
    public const string XmlEncoding = "UTF-8";

    /// <summary>
    /// Cmc export version.
    /// </summary>
    /// <remarks>
    /// CMC Export is really versioned and must be increased with high(est) attention.
    /// This generally means the plugin can not take care of any older export and should
    /// be increased manually.
    ///
    /// If the overall structure did not change, but the mapping e.g., the module type therefore is another one,
    /// also consider to increase the version here.
    /// </remarks>
    public const string CmcExportVersion = "4.8.0.0";

    /// <summary>
    /// xml tag value of data package.
    /// </summary>
    public const string DpTag = "dp";

    /// <summary>
    /// xml tag value of export version.
    /// </summary>
    public const string VersionTag = "version";

    /// <summary>
    /// xml tag attribute value of DriveCliq bus.
    /// </summary>
    public const string BusTag = "bus";

    /// <summary>
    /// xml tag attribute value of single DriveCliq slave.
    /// </summary>
    public const string SlaveTag = "slave";

    /// <summary>
    /// xml tag attribute value of NCU.
    /// </summary>
    public const string NcuTag = "control_unit_ncu";

    /// <summary>
    /// xml tag attribute value of CU.
    /// </summary>
    public const string CuTag = "control_unit_cu";

    /// <summary>
    /// xml tag attribute value of NX.
    /// </summary>
    public const string NxTag = "control_unit_nx";

    /// <summary>
    /// xml tag attribute value of CU Link.
    /// </summary>
    public const string CuLinkTag = "cu_link";

    /// <summary>
    /// xml tag attribute value of CliQ connector.
    /// </summary>
    public const string CliqTag = "cliq";

    /// <summary>
    /// xml tag attribute value of Line Module.
    /// </summary>
    public const string LMTag = "line_module";

    /// <summary>
    /// xml tag attribute value of Voltage Sensing Module.
    /// </summary>
    public const string VsmTag = "voltage_sensing_module";

    /// <summary>
    /// xml tag attribute value of Motor Module.
    /// </summary>
    public const string MmTag = "motor_module";

    /// <summary>
    /// xml tag attribute value of Sensor Module.
    /// </summary>
    public const string SmTag = "sensor_module";

    /// <summary>
    /// xml tag attribute value of Motor.
    /// </summary>
    public const string MotorTag = "motor";

    /// <summary>
    /// xml tag attribute value of Encoder.
    /// </summary>
    public const string EncoderTag = "encoder";

    /// <summary>
    /// xml tag attribute value of Hub.
    /// </summary>
    public const string HubTag = "hub_module";

    /// <summary>
    /// xml tag attribute value of Terminal Module.
    /// </summary>
    public const string TmTag = "terminal_module";

    /// <summary>
    /// xml tag attribute subsystem. The meaning may be different for next parents / children.
    /// </summary>
    public const string SubsystemAttribute = "subsystem";

    /// <summary>
    /// The subsystem value for dp->bus nodes which indicates NCU-based topology.
    /// </summary>
    public const string SubsystemAttributeValue_Ncu = "3";

    /// <summary>
    /// The subsystem value for dp->bus nodes which indicates standalone topology.
    /// </summary>
    public const string SubsystemAttributeValue_Standalone = "4";

    /// <summary>
    /// xml tag attribute value of address attribute.
    /// </summary>
    public const string AddressAttribute = "address";

    /// <summary>
    /// The address value for bus->slave nodes which represents the single-drive in the NCU-based topology.
    /// </summary>
    public const string SlaveAddressValue_Ncu = "3";

    /// <summary>
    /// The address value for bus->slave nodes which represents the CU. This is valid for all types of topologies.
    /// </summary>
    public const string SlaveAddressValue_Cu = "1";

    /// <summary>
    /// xml tag attribute value of MLFB.
    /// </summary>
    public const string MlfbAttribute = "mlfb";

    /// <summary>
    /// xml tag attribute value of name.
    /// </summary>
    public const string NameAttribute = "name";

    /// <summary>
    /// xml tag attribute value of index.
    /// </summary>
    public const string IndexAttribute = "index";

    /// <summary>
    /// xml tag attribute value of uplink attribute.
    /// </summary>
    public const string UplinkAttribute = "uplink";

    /// <summary>
    /// xml tag attribute value of sm attribute.
    /// </summary>
    public const string SmAttribute = "sm";

    /// <summary>
    /// xml tag attribute value of group attribute.
    /// </summary>
    public const string GroupAttribute = "group";

    /// <summary>
    /// xml tag attribute value of group attribute SMI Value
    /// </summary>
    public const string GroupAttributeValue_SMI = "SMI_01";

    /// <summary>
    /// xml tag attribute value of dovar attribute (Drive Objects).
    /// </summary>
    public const string DoVarAttribute = "dovar";

    /// <summary>
    /// xml tag attribute value of doref attribute (Drive Objects letter between lower and upper bounds).
    /// </summary>
    public const string DoRefAttribute = "doref";

    /// <summary>
    /// xml tag attribute value of dotype attribute.
    /// </summary>
    public const string DoTypeAttribute = "dotype";

    /// <summary>
    /// xml tag attribute value of the LM name prefix.
    /// </summary>
    public const string LmDeviceNamePrefix = "LM";

    /// <summary>
    /// xml tag attribute value of the VSM name prefix.
    /// </summary>
    public const string VsmDeviceNamePrefix = "VSM";

    /// <summary>
    /// xml tag attribute value of the MM name prefix.
    /// </summary>
    public const string MmDeviceNamePrefix = "MM";

    /// <summary>
    /// xml tag attribute value of the NCU name prefix.
    /// </summary>
    public const string NcuDeviceNamePrefix = "NCU";

    /// <summary>
    /// xml tag attribute value of the NX name prefix.
    /// </summary>
    public const string NxDeviceNamePrefix = "NX";

    /// <summary>
    /// xml tag attribute value of the CU name prefix.
    /// </summary>
    public const string CuDeviceNamePrefix = "CU";

    /// <summary>
    /// xml tag attribute value of the HUB name prefix.
    /// </summary>
    public const string HubDeviceNamePrefix = "HUB";

    /// <summary>
    /// xml tag attribute value of the TM15 name prefix.
    /// </summary>
    public const string Tm15DeviceNamePrefix = "TM15";

    /// <summary>
    /// xml tag attribute value of the TM31 name prefix.
    /// </summary>
    public const string Tm31DeviceNamePrefix = "TM31";

    /// <summary>
    /// xml tag attribute value of the TM41 name prefix.
    /// </summary>
    public const string Tm41DeviceNamePrefix = "TM41";

    /// <summary>
    /// xml tag attribute value of the TM54F name prefix.
    /// </summary>
    public const string Tm54FDeviceNamePrefix = "TM54F";

    /// <summary>
    /// xml tag attribute value of the TM120 name prefix.
    /// </summary>
    public const string Tm120DeviceNamePrefix = "TM120";

    /// <summary>
    /// xml tag attribute value of the TM150 name prefix.
    /// </summary>
    public const string Tm150DeviceNamePrefix = "TM150";

    /// <summary>
    /// xml tag attribute value of the SM name prefix.
    /// </summary>
    public const string SmDeviceNamePrefix = "SM";

    /// <summary>
    /// xml tag attribute value of the Motor name prefix.
    /// </summary>
    public const string MotorDeviceNamePrefix = "MOT";

    /// <summary>
    /// xml tag attribute value of the Encoder name prefix.
    /// </summary>
    public const string EncoderDeviceNamePrefix = "ENC";

    /// <summary>
    /// xml tag attribute value of the CULINK name prefix.
    /// </summary>
    public const string CuLinkDeviceNamePrefix = "CULINK";

    /// <summary>
    /// xml tag attribute value of the DMM group name prefix.
    /// </summary>
    public const string DmmGroupNamePrefix = "DMM";

    /// <summary>
    /// xml tag attribute value of the combi group name prefix.
    /// </summary>
    public const string CombiGroupNamePrefix = "S120Combi";

    /// <summary>
    /// Data Object prefix of NCU.
    /// </summary>
    public const string NcuDoPrefix = "doNCU";

    /// <summary>
    /// Data Object prefix of CU Link.
    /// </summary>
    public const string CuLinkDoPrefix = "doLINK";

    /// <summary>
    /// Data Object prefix of NX.
    /// </summary>
    public const string NxDoPrefix = "doNX";

    /// <summary>
    /// Data Object prefix of CU.
    /// </summary>
    public const string CuDoPrefix = "doCU";

    /// <summary>
    /// Data Object prefix of Line Module.
    /// </summary>
    public const string LmDoPrefix = "doLM";

    /// <summary>
    /// Data Object prefix of Motor and Voltage Sensing Module.
    /// </summary>
    public const string MmDoPrefix = "do";

    /// <summary>
    /// Data Object prefix of TM15.
    /// </summary>
    public const string Tm15DoPrefix = "doTM15";

    /// <summary>
    /// Data Object prefix of TM31.
    /// </summary>
    public const string Tm31DoPrefix = "doTM31";

    /// <summary>
    /// Data Object prefix of TM41.
    /// </summary>
    public const string Tm41DoPrefix = "doTM41";

    /// <summary>
    /// Data Object prefix of TM54F.
    /// </summary>
    public const string Tm54FDoPrefix = "doTM54F";

    /// <summary>
    /// Data Object prefix of TM120.
    /// </summary>
    public const string Tm120DoPrefix = "doTM120";

    /// <summary>
    /// Data Object prefix of TM150.
    /// </summary>
    public const string Tm150DoPrefix = "doTM150";

    /// <summary>
    /// Data Object prefix of hub.
    /// </summary>
    public const string HubDoPrefix = "doHUB";
}
