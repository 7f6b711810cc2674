namespace Siemens.Dalrilin.CPD.Common;

using System.ComponentModel;

/// <summary>
/// With UseDescription the Description string is used for translation instead of the member name.
/// </summary>
[TranslatedEnum(UseDescription = true)]
public enum CpdOverloadProtection
{
    [Description("None")]
    None,

    [Description("InMCB")]
    InMCB,

    [Description("Cpd_ThermalOverloadRelay")]
    ThermalOverloadRelay,

    [Description("ElectronicalOverloadRelay")]
    ElectronicalOverloadRelay,

    /// <summary>
    /// SimocodePro has no Description and is marked as needing no translation.
    /// </summary>
    [NotRequiresTranslation]
    SimocodePro,

    [Description("Cpd_SimocodeProV")]
    SimocodeProV,

    [Description("Cpd_SimocodeProS")]
    SimocodeProS,

    [Description("InMotorStarter")]
    InMotorStarter,

    // Values that the UI converters (086) and the UL master table (090) use.
    Handswitch,
    HandswitchSpdt,
    Unknown,
    Prewired,
    NoOverLoadProtection,

    // UL construction types E/A (present) of the feeder view model (089).
    Present,
}
