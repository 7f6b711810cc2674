/*
 * Lets the tolerant comparisons be written as methods on the value. Every method passes its
 * arguments unchanged to the Compare.Double method of the same name, so any change to a comparison
 * belongs there. Only the overloads shown exist: the significant-digits form is available for
 * IsGreater on plain doubles alone, and a double receiver with an SZDouble argument exists only
 * for IsLower.
 */
namespace Siemens.Sizer.Significance;

/// <summary>
/// Extension forms of the tolerant comparisons in Compare.Double (value.IsEqual(other) and so on),
/// with the same significance rules.
/// </summary>
public static class CompareExtensions
{
    public static bool IsEqual(this double first, double second) => Compare.Double.IsEqual(first, second);

    public static bool IsEqual(this double? first, double? second) => Compare.Double.IsEqual(first, second);

    public static bool IsEqual(this SZDouble first, SZDouble second) => Compare.Double.IsEqual(first, second);

    public static bool IsEqual(this SZDouble first, double second) => Compare.Double.IsEqual(first, second);

    public static bool IsEqual(this SZDouble? first, SZDouble? second) => Compare.Double.IsEqual(first, second);

    public static bool IsGreater(this double first, double second) => Compare.Double.IsGreater(first, second);

    public static bool IsGreater(this double first, double second, byte sigDigits) => Compare.Double.IsGreater(first, second, sigDigits);

    public static bool IsLower(this double first, double second) => Compare.Double.IsLower(first, second);

    public static bool IsLower(this double first, SZDouble second) => Compare.Double.IsLower(first, second);

    public static bool IsLowerOrEqual(this double first, double second) => Compare.Double.IsLowerOrEqual(first, second);

    public static bool IsGreaterOrEqual(this double first, double second) => Compare.Double.IsGreaterOrEqual(first, second);

    public static bool IsGreaterOrEqual(this SZDouble first, double second) => Compare.Double.IsGreaterOrEqual(first, second);

    /// <summary>
    /// Forwards to IsNullableEqual, a different Compare.Double method from the one the nullable
    /// IsEqual overload above uses.
    /// </summary>
    public static bool IsNullableEqual(this double? first, double? second) => Compare.Double.IsNullableEqual(first, second);
}
