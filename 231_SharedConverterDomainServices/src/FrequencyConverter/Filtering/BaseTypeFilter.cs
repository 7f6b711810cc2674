using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;

namespace Shared.Converter.DomainServices.FrequencyConverter.Filtering;

public class BasetypeFilter
{
    /// <summary>
    /// Basetype filter does not allow suitable MLFBs if one of the machine or mains requirements is not fulfilled, but this one was explicitly chosen.
    /// </summary>
    public static bool CheckFitsSuitabilityFilters(
        ValidationResult okApplicability, ValidationResult okMotor, ValidationResult okMains,
        IReadOnlyList<BaseTypeSuitabilityFilters> suitabilityFilters)
    {
        // if empty, we want to find basetypes that fit all requirements
        if (suitabilityFilters.Count == 0)
        {
            return true;
        }

        // Any filter set other than an empty one requires either full suitability with All chosen,
        // or unsuitability overall while motor and mains together stay suitable with
        // MachineAndMainsOnly chosen.
        bool allSuitable = okApplicability.IsResultStateSuitable();
        bool filterMatches = suitabilityFilters.Contains(BaseTypeSuitabilityFilters.Suitables);
        if (allSuitable && filterMatches)
        {
            return true;
        }

        bool machineAndMainsSuitable = SumStateCalculator.GetSumState([okMotor, okMains]).IsResultStateSuitable();
        // MachineAndMainsOnly only admits types that fail overall; fully suitable types pass only
        // through All.
        if (!allSuitable &&
            machineAndMainsSuitable &&
            suitabilityFilters.Contains(BaseTypeSuitabilityFilters.NonSuitables))
        {
            return true;
        }

        return false;
    }
}
