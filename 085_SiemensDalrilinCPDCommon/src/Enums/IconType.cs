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
    ErrorIcon
}
