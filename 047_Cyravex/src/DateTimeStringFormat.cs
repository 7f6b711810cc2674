namespace Cyravex;

/// <summary>
/// A struct containing a bunch of constants helping with date time to/from string conversion.
/// <para>
/// <b/>
/// Based on https://msdn.microsoft.com/en-us/library/az4se3k1(v=vs.110).aspx .
/// </para>
/// </summary>
public struct DateTimeStringFormat
{
    /// <summary>
    ///     The ISO 8601 format, ALWAYS serializing and parsing things in the same manner. Yes, this is why they made
    ///     this format.
    /// </summary>
    public const string Iso8601 = "s";
}
