/*
 * Pairs a control name with an effect name.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

public class ControlEffectMapping
{
    public string? Control { get; set; }

    public string? Effect { get; set; }
}
