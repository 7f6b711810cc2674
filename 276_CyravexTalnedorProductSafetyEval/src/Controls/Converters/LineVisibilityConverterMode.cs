/*
 * Mode values for a line visibility converter: left line or right line.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters;

public enum LineVisibilityConverterMode
{
    LeftLine,
    RightLine
}
