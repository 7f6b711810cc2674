using System.Text.RegularExpressions;

namespace com.siemens.pridarex.logikleser.util;

/// <summary>
/// String helpers of the logic reader.
/// </summary>
public static class Zeichenkette
{
    /// <summary>
    /// Splits text at each match of the regular expression trenner ("\\." for a dot, "\\|" for a
    /// bar). With ohneLeereEnden the empty parts at the end are dropped, so "a:b:" gives
    /// ["a", "b"]; text without any match comes back whole, even when it is empty.
    /// </summary>
    public static string[] teilen(string text, string trenner, bool ohneLeereEnden)
    {
        string[] teile = Regex.Split(text, trenner);
        if (!ohneLeereEnden || teile.Length == 1)
        {
            return teile;
        }
        int laenge = teile.Length;
        while (laenge > 0 && teile[laenge - 1].Length == 0)
        {
            laenge--;
        }
        return teile[..laenge];
    }
}
