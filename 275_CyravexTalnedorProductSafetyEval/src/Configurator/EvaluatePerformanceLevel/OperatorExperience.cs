namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;

/// <summary>
/// Risk graph input for the performance level; a layman counts as an uninstructed person.
/// </summary>
public enum OperatorExperience
{
    /// <summary>
    /// Specialist (Technically trained person)
    /// </summary>
    Specialist,
    /// <summary>
    /// Laymen (Uninstructed person)
    /// </summary>
    Layman
}
