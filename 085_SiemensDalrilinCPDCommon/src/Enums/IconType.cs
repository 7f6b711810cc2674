namespace Siemens.Dalrilin.CPD.Common.Enums;

/// <summary>
/// None is zero, meaning no icon by default.
/// </summary>
public enum IconType
{
    None,
    WarningIcon,
    InfoIcon,
    InfoDarkIcon,
    SuccessIcon,
    ErrorIcon,

    // Names that the single-line diagram (092) gives its warning and information icons; added after the existing ones.
    Warning,
    Info,
    InfoAndWarning,
    Information = Info
}
