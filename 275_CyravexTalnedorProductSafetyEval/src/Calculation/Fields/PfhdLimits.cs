/*
 * Holds fixed numeric bounds for probability values, keyed by safety integrity level and by
 * performance level, plus one shared floor. Each level has a ceiling in a Max map and a floor in a
 * Min map. Every floor is MinStepSize, so only the ceilings differ between levels. The same floor
 * also bounds several rate fields in RelevantFieldInstances.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;

public static class PfhdLimits
{
    /// <summary>
    /// Lower bound for every entry of both Min maps and for the LambdaD, LambdaD1, LambdaD2 and
    /// Pfhd number fields, so all of them share 1e-15 as their minimum.
    /// </summary>
    public const double MinStepSize = 1e-15;

    /// <summary>
    /// Ceiling per SIL, falling tenfold per level: Sil1 1e-5, Sil2 1e-6, Sil3 1e-7. Only these
    /// three keys exist, so indexing with SafetyIntegrityLevel.None or any other value throws
    /// KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<SafetyIntegrityLevel, double> SilMaxLimits = new()
                                                                                   {
                                                                                       { SafetyIntegrityLevel.Sil1, 1e-5 },
                                                                                       { SafetyIntegrityLevel.Sil2, 1e-6 },
                                                                                       { SafetyIntegrityLevel.Sil3, 1e-7 }
                                                                                   };

    public static readonly Dictionary<SafetyIntegrityLevel, double> SilMinLimits = new()
                                                                                   {
                                                                                       { SafetyIntegrityLevel.Sil1, MinStepSize },
                                                                                       { SafetyIntegrityLevel.Sil2, MinStepSize },
                                                                                       { SafetyIntegrityLevel.Sil3, MinStepSize }
                                                                                   };

    /// <summary>
    /// Ceilings per performance level, from PlA 1e-4 down to PlE 1e-7. Each step is tenfold except
    /// PlB to PlC, which goes from 1e-5 to 3e-6. As with the SIL map, PerformanceLevel.None has no
    /// entry.
    /// </summary>
    public static readonly Dictionary<PerformanceLevel, double> PlMaxLimits = new()
                                                                              {
                                                                                  { PerformanceLevel.PlA, 1e-4 },
                                                                                  { PerformanceLevel.PlB, 1e-5 },
                                                                                  { PerformanceLevel.PlC, 3e-6 },
                                                                                  { PerformanceLevel.PlD, 1e-6 },
                                                                                  { PerformanceLevel.PlE, 1e-7 }
                                                                              };

    /// <summary>
    /// Every level gets the same floor. For example, PlD spans 1e-15 up to its 1e-6 ceiling, so
    /// 2e-7 lies inside both of its bounds.
    /// </summary>
    public static readonly Dictionary<PerformanceLevel, double> PlMinLimits = new()
                                                                              {
                                                                                  { PerformanceLevel.PlA, MinStepSize },
                                                                                  { PerformanceLevel.PlB, MinStepSize },
                                                                                  { PerformanceLevel.PlC, MinStepSize },
                                                                                  { PerformanceLevel.PlD, MinStepSize },
                                                                                  { PerformanceLevel.PlE, MinStepSize }
                                                                              };
}
