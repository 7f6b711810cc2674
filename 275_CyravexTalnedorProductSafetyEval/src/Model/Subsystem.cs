using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

/// <summary>
/// View over all groups of one subsystem type within a function; values are recomputed on every
/// read.
/// </summary>
public class Subsystem
{
    private readonly Function _function;
    private readonly SubsystemType _subsystemType;
    private readonly CalculationKernel _kernel;

    public Subsystem(Function function, SubsystemType subsystemType)
    {
        _function = function;
        _subsystemType = subsystemType;
        _kernel = new CalculationKernel();
    }

    /// <summary>
    /// The performance level of the whole subsystem.
    /// </summary>
    [JsonIgnore]
    public PerformanceLevel PerformanceLevel
    {
        get
        {
            // A PFHd outside every level range yields PerformanceLevel.None.
            var performanceLevel = _kernel.GetPerformanceLevel(Pfhd).ValueOr(PerformanceLevel.None);

            // note: performanceLevel is coupled to PFHd and has a minimum range of the groups with the same subsystem type
            var lowestLevel = GetSafetyValuesByGroup(_function.AllGroups, _subsystemType)
                              .Select(s => s?.Pl ?? PerformanceLevel.None)
                              .DefaultIfEmpty(PerformanceLevel.None)
                              .Min();

            // Do not bump PL beyond what PFHd allows
            return (PerformanceLevel)System.Math.Min((int)performanceLevel, (int)lowestLevel);
        }
    }

    /// <summary>
    /// Calculated according to IEC 61508.
    /// The PFHd of the whole subsystem which is made up of the PFHd sum of all active groups of a specific type (subsystem).
    /// </summary>
    [JsonIgnore]
    public Pfhd Pfhd
    {
        get
        {
            // note: do not depend on FunctionGroupingMode, because groups of a specific subsystem type are connected with an AND gate
            var result = GetSafetyValuesByGroup(_function.AllGroups, _subsystemType);

            // A group without values counts as zero, so a missing group lowers the sum rather than
            // failing.
            return result?.Select(s => s?.Pfhd ?? new Pfhd(0)).Sum() ?? new Pfhd(0);
        }
    }

    // Summary:
    //  Calculated according to VDMA 66413-1 (7.5.4), which states, that PFHd validations is the fastest.
    //  Therefore, we rely on PFHd for calculating the SILCL of the whole subsystem.
    //  The SILCL of the whole subsystem is made up of the PFHd sum of all active groups of a specific type (subsystem).
    //  Whereas all groups are combined with an AND gate if performed in the same subsystem, e.g. Reaction subsystem.
    /// <summary>
    /// The SILCL of the whole subsystem.
    /// </summary>
    [JsonIgnore]
    public SafetyIntegrityLevel SafetyIntegrityLevel
    {
        get
        {
            // SIL follows the same rule as PL: PFHd-derived level capped by the weakest group of
            // this type.
            var safetyIntegrityLevel = _kernel.GetSafetyIntegrityLevel(Pfhd).ValueOr(SafetyIntegrityLevel.None);

            // note: safetyIntegrityLevel is coupled to PFHd and has a minimum range of the groups with the same subsystem type
            var lowestLevel = GetSafetyValuesByGroup(_function.AllGroups, _subsystemType)
                              .Select(s => s?.Sil ?? SafetyIntegrityLevel.None)
                              .DefaultIfEmpty(SafetyIntegrityLevel.None)
                              .Min();

            // Do not bump SIL beyond what PFHd allows
            return (SafetyIntegrityLevel)System.Math.Min((int)safetyIntegrityLevel, (int)lowestLevel);
        }
    }

    /// <summary>
    /// Keeps the function's group order and may yield null entries for groups without values.
    /// </summary>
    private static IEnumerable<ISafetyValuesBase?> GetSafetyValuesByGroup(IReadOnlyList<GroupBase> groups, SubsystemType groupType)
    {
        return groups
               .Where(g => g.SubsystemType == groupType)
               .Select(g => g.GetSafetyValues());
    }
}
