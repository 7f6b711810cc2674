/*
 * Mode values for a base-line visibility converter: Area1To2 or Area2To3.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls.Converters;

public enum BaseLineVisibilityConverterMode
{
    Area1To2,
    Area2To3
}
