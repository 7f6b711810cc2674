namespace Desktop.Common.PlugIn.Types;

public class DeviceModuleTypes
{

    /// <summary>
    /// The values are plain strings and must match the type identifiers the host expects, spelling
    /// included.
    /// </summary>
    private static string _dimensioningType = "configurator";

    /// <summary>
    /// Device module type used by device module for dimension functionality.
    /// </summary>
    public static string DimensioningType => _dimensioningType;

    //-----------------------------------------------------------------------------------------------------------------
    private static string _configurationType = "ConfigurationType";

    public static string ConfigurationType => _configurationType;

    //-----------------------------------------------------------------------------------------------------------------
    private static string _axisCableConnectionType = "AxisCableConnecitonType";

    /// <summary>
    /// CustomConnection type for DQ-Cable(DriveCLiQ-Cable) should be "AxisCableConnecitonType".
    /// </summary>
    public static string AxisCableConnectionType => _axisCableConnectionType;
    //-----------------------------------------------------------------------------------------------------------------
}
