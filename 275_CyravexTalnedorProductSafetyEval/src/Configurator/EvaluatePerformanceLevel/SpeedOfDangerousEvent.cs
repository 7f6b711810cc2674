/*
 * Ordered Low, Medium, High, so the underlying integers 0 to 2 rise with speed.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

public enum SpeedOfDangerousEvent
{
    Low,
    Medium,
    High,
}
