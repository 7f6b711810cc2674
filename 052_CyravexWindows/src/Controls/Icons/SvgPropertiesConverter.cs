/*
 * Converts an svg transform attribute into a WPF Transform by rewriting a matrix or translate
 * function into the six-number matrix text that TransformConverter reads.
 */
using System.Text.RegularExpressions;
using System.Windows.Media;

namespace Cyravex.Windows.Controls.Icons;

/// <summary>
/// Provides methods for converting names and values between source and XAML formats.
/// </summary>
internal static class SvgPropertiesConverter
{
    /// <summary>
    /// Empty input returns null. Only the first matrix or translate match is used, and any other
    /// value goes to TransformConverter as is. Every conversion failure is wrapped in
    /// SvgIconException.
    /// </summary>
    public static Transform? ToTransform(string value)
    {
        try
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            var match = Regex.Match(value, "matrix\\(([^)]+)\\)");
            var groups = match.Groups;
            if (match.Success && groups.Count > 1)
            {
                // The numbers inside matrix(...) already follow the a,b,c,d,e,f order of the WPF
                // matrix text, so they pass through unchanged.
                return new TransformConverter().ConvertFrom(groups[1].Value) as Transform;
            }

            match = Regex.Match(value, "translate\\(([^)]+)\\)");
            groups = match.Groups;
            if (match.Success && groups.Count > 1)
            {
                // A translation is an identity matrix with offsets: 'translate(10,20)' becomes
                // '1,0,0,1,10,20'. A missing vertical offset is zero.
                var offsets = groups[1].Value;
                // Splits on commas and whitespace to count offsets, so 'translate(5)' gives one
                // part and becomes '5,0'.
                if (Regex.Split(offsets.Trim(), "[\\s,]+").Length == 1)
                {
                    offsets = offsets.Trim() + ",0";
                }

                return new TransformConverter().ConvertFrom("1,0,0,1," + offsets) as Transform;
            }

            return new TransformConverter().ConvertFrom(value) as Transform;
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(Transform)}. Look at inner exception.", exception);
        }
    }
}
