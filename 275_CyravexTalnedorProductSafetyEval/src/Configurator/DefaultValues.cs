using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator;

/// <summary>
///     Contains static properties about the default values in the data model
/// </summary>
internal class DefaultValues
{
    /// <summary>
    ///     Returns a list of performance levels
    /// </summary>
    /// <returns>A list of <see cref="PerformanceLevel" /> ordered by number, but "None" or "NotApplicable" is excluded</returns>
    public static IEnumerable<PerformanceLevel> GetPerformanceLevels()
    {
        // Enum.GetValues returns members sorted by underlying value, which gives the ascending
        // order promised above. The two placeholder members are removed afterwards.
        return Enum.GetValues(typeof(PerformanceLevel))
            .Cast<PerformanceLevel>()
            .Except(PerformanceLevel.NotApplicable)
            .Except(PerformanceLevel.None);
    }

    /// <summary>
    ///     Returns a list of safety integrity levels
    /// </summary>
    /// <returns>A list of <see cref="SafetyIntegrityLevel" /> ordered by number, but "None" or "NotApplicable" is excluded</returns>
    public static IEnumerable<SafetyIntegrityLevel> GetSafetyIntegrityLevels()
    {
        // Same ordering and exclusion rule as the performance levels.
        return Enum.GetValues(typeof(SafetyIntegrityLevel))
            .Cast<SafetyIntegrityLevel>()
            .Except(SafetyIntegrityLevel.NotApplicable)
            .Except(SafetyIntegrityLevel.None);
    }
}
