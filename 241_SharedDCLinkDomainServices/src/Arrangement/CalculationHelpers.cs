namespace Shared.DCLink.DomainServices.Arrangement;

/// <summary>
/// Arithmetic on optional dimensions (metres) of the arrangement.
/// </summary>
public static class CalculationHelpers
{
    /// <summary>
    /// True when <paramref name="value"/> is present and greater than <paramref name="reference"/>;
    /// a missing reference is exceeded by any present value.
    /// </summary>
    public static bool IsGreater(double? value, double? reference)
        => value.HasValue && (!reference.HasValue || Compare.Double.IsGreater(value.Value, reference.Value));

    /// <summary>
    /// Sum in which a missing summand counts as zero; null only when both are missing.
    /// </summary>
    public static double? Add(double? first, double? second)
        => first.HasValue || second.HasValue ? first.GetValueOrDefault() + second.GetValueOrDefault() : null;

    /// <summary>
    /// A dimension limit is valid when it is present and positive.
    /// </summary>
    public static bool IsParameterValid(double? value)
        => value.HasValue && Compare.Double.IsGreater(value.Value, 0.0);
}
