/*
 * Parses an inline CSS declaration list into a key-value dictionary, which serves as local or
 * class styles.
 */
using System.Linq;
using System.Collections.Generic;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal class SvgStyle
{
    public Dictionary<string, string> GetStyles(string? value)
    {
        if(string.IsNullOrEmpty(value))
        {
            return new Dictionary<string, string>();
        }

        try
        {
            // 'fill:red; stroke:blue' gives fill=red and stroke=blue. A declaration without ':' or
            // a repeated key throws and is wrapped in SvgIconException.
            return value.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries)
                .Where(item => !string.IsNullOrWhiteSpace(item))
                .Select(item => item.Split(new[] { ":" }, StringSplitOptions.None))
                .ToDictionary(items => items[0].Trim(), items => items[1].Trim());
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Invalid to cast {nameof(value)} to {nameof(IDictionary<string, string>)} (Value:{value})", exception);
        }
    }
}
