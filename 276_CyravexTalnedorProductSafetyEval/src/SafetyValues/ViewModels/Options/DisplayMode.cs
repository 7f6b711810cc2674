/*
 * Two display formats: plain ToString output or exponential notation.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.SafetyValues.ViewModels.Options;

internal enum DisplayMode
{
    ToString,
    Exponential
}
