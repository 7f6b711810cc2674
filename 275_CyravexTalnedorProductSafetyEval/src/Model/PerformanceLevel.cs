namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

/// <summary>
/// None is 0, meaning no level was selected, and NotApplicable is -1; PlA to PlE are 1 to 5, so a
/// higher value is a stricter level.
/// </summary>
public enum PerformanceLevel
{
    /// <summary>
    /// No LoT was selected
    /// </summary>
    None,
    NotApplicable = -1,
    PlA = 1,
    PlB = 2,
    PlC = 3,
    PlD = 4,
    PlE = 5
}
