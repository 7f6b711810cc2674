namespace Siemens.Sizer.Significance;

/// <summary>
/// Significant digits to compare values of a given kind with (the sigDigits argument of Compare.Double).
/// </summary>
public static class SignificantDigits
{
    /// <summary>
    /// Percentages between 0 and 100 (or their ratios 0..1) are compared on 3 significant digits, e.g. 99.9 %.
    /// </summary>
    public const byte PercentageBetween0_100 = 3;
}
