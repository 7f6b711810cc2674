/*
 * Static checks that compare counts of assigned control units, NX modules, combis and
 * high-performance axes against their limits. Each returns Error when a count exceeds its limit
 * and Ok otherwise, so a count equal to the limit passes.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.CE.DomainServices;

public static class ValidateControlElectronicsAssignment
{
    /// <summary>
    /// Sums the counts of every control unit type, so {CU3x0: 2, NX10: 3} against a limit of 4
    /// gives 5 and fails.
    /// </summary>
    public static ValidationResult ValidateMaxCUsAssignment(IDictionary<ControlUnitType, int> controlUnits,int maxCU)
    {
        if (controlUnits.Sum(x => x.Value) > maxCU)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    public static ValidationResult ValidateMaxCU3x0sAssignment(IDictionary<ControlUnitType, int> controlUnits,int maxCU3x0)
    {
        // A missing CU3x0 entry means none are assigned, which always passes.
        if (!controlUnits.ContainsKey(ControlUnitType.CU3x0))
        {
            return ValidationResult.Ok;
        }
        if (controlUnits[ControlUnitType.CU3x0] > maxCU3x0)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    public static ValidationResult ValidateMaxNxModulesAssignment(IDictionary<ControlUnitType, int> controlUnits, int maxNxModules)
    {
        // Absent NX10 or NX15 entries count as zero before the combined count is checked. For
        // example, NX10 = 2 and NX15 = 3 against a limit of 4 gives Error.
        var nx10Exists =
            controlUnits.TryGetValue(ControlUnitType.NX10, out var nx10Count);
        var nx15Exists =
            controlUnits.TryGetValue(ControlUnitType.NX15, out var nx15Count);

        if (!nx10Exists)
        {
            nx10Count = 0;
        }

        if (!nx15Exists)
        {
            nx15Count = 0;
        }

        if (nx10Count + nx15Count > maxNxModules)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    public static ValidationResult ValidateMaxNx10ModulesAssignment(IDictionary<ControlUnitType, int> controlUnits,int maxNX10Modules)
    {
        // As in the CU3x0 check, an absent NX10 entry passes without looking at the limit.
        if (!controlUnits.ContainsKey(ControlUnitType.NX10))
        {
            return ValidationResult.Ok;
        }
        if (controlUnits[ControlUnitType.NX10] > maxNX10Modules)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    public static ValidationResult ValidateMaxNx15ModulesAssignment(IDictionary<ControlUnitType, int> controlUnits,int maxNX15Modules)
    {
        // An absent NX15 entry passes regardless of the limit.
        if (!controlUnits.ContainsKey(ControlUnitType.NX15))
        {
            return ValidationResult.Ok;
        }
        if (controlUnits[ControlUnitType.NX15] > maxNX15Modules)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }

    public static ValidationResult ValidateMaxCombiAssignment(int assignedCombiCount, int maxCombiCount)
    {
        // Zero assigned combis pass even when the limit is zero or negative.
        if (assignedCombiCount == 0)
        {
            return ValidationResult.Ok;  
        }
        
        if (assignedCombiCount > maxCombiCount)
        {
            return ValidationResult.Error;
        }

        return ValidationResult.Ok;
    }

    public static ValidationResult ValidateMaxHighPerformanceAxis(int highPerformanceAxisCount, int highPerformanceAxisAllowed)
    {
        // Only a strict excess fails, so 3 axes against 3 allowed is Ok.
        if (highPerformanceAxisCount > highPerformanceAxisAllowed)
        {
            return ValidationResult.Error;
        }
        return ValidationResult.Ok;
    }
}
