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

    // The icon of a warning that is also an information (single-line diagram, 092); added after the existing ones.
    InfoAndWarning
}
