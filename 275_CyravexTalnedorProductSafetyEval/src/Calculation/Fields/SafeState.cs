namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields
{
    /// <summary>
    /// Passed as nullable to GetPerformanceLevel; null means no statement about a safe state
    /// reached via the testing channel.
    /// </summary>
    public enum SafeState
    {
        // ReSharper disable once InconsistentNaming
        Yes,
        // ReSharper disable once InconsistentNaming
        No
    }
}
