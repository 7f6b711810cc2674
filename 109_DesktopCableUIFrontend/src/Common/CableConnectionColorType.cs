namespace Desktop.Cable.UI.Frontend.Common;

/// <summary>
/// Values start at 100 and run consecutively to 107, so they never equal the default zero; an
/// uninitialised field is not ConnectionColorUndefined. Keep numbers stable when adding members.
/// </summary>
public enum CableConnectionColorType
{
    /// <summary>
    /// Undefined connection color.
    /// </summary>
    ConnectionColorUndefined = 100,

    /// <summary>
    /// Power connection color.
    /// </summary>
    ConnectionColorPower = 101,

    /// <summary>
    /// Brake connection color.
    /// </summary>
    ConnectionColorBrake = 102,

    /// <summary>
    /// Signal connection color.
    /// </summary>
    ConnectionColorSignal = 103,

    /// <summary>
    /// Temperature connection color.
    /// </summary>
    ConnectionColorTemperature = 104,

    /// <summary>
    /// Drive Cliq connection color.
    /// </summary>
    ConnectionColorDriveCliQ = 105,

    /// <summary>
    /// DMS 1 connection color.
    /// </summary>
    ConnectionColorDms1 = 106,

    /// <summary>
    /// DMS 2 connection color.
    /// </summary>
    ConnectionColorDms2 = 107,
}
