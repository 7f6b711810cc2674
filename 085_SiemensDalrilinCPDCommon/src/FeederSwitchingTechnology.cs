namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

/// <summary>
/// Enumeration with feeder switching technologies.
/// </summary>
public enum FeederSwitchingTechnology
{
    /// <summary>
    /// Not supported.
    /// </summary>
    [Description("Unsupported")]
    None,

    /// <summary>
    /// Classic Controls switching technology stands for contactor and softstarter devices.
    /// </summary>
    [Description("SwitchingTechnology_ClassicControls")]
    ClassicControls,

    /// <summary>
    /// Hybrid Switching Technology stands for mechanical-electronic devices.
    /// </summary>
    [Description("SwitchingTechnology_Hybrid")]
    Hybrid,

    // Names that the single-line diagram (092) uses; added after the existing ones.
    Semiconductor,
}
