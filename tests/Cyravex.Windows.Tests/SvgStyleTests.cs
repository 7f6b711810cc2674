/*
 * Reaches the non-public SvgStyle through reflection and checks that its GetStyles turns style
 * text into trimmed key/value pairs. The text may have blanks around the separators or a trailing
 * separator.
 */
using System.Collections.Generic;
using System.Reflection;
using Cyravex.Windows.Controls.Icons;
using Xunit;

namespace Cyravex.Windows.Tests;

/// <summary>
/// Inline and class style text of SVG icons (052), read into key/value pairs by the internal SvgStyle.
/// </summary>
public class SvgStyleTests
{
    private static Dictionary<string, string> GetStyles(string style)
    {
        // The type is looked up in the assembly that holds SvgIconException; passing true makes a
        // missing type throw.
        var type = typeof(SvgIconException).Assembly.GetType("Cyravex.Windows.Controls.Icons.SvgElements.SvgStyle", true);
        // nonPublic: true allows a non-public parameterless constructor.
        var svgStyle = System.Activator.CreateInstance(type, nonPublic: true);
        try
        {
            return (Dictionary<string, string>)type.GetMethod("GetStyles").Invoke(svgStyle, new object[] { style });
        }
        catch (TargetInvocationException exception)
        {
            // Rethrowing the inner exception lets a failure show the parser's own exception, not
            // the reflection wrapper.
            throw exception.InnerException!;
        }
    }

    [Theory]
    [InlineData("fill: #fff; stroke: none")]
    [InlineData("fill:#fff;stroke:none; ")]
    public void StyleWithBlanksGivesPlainKeysAndValues(string style)
    {
        var styles = GetStyles(style);

        Assert.Equal(2, styles.Count);
        Assert.Equal("#fff", styles["fill"]);
        Assert.Equal("none", styles["stroke"]);
    }
}
