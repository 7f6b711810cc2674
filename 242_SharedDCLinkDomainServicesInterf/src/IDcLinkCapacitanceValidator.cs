/*
 * Declares a four-step DC link capacitance check over capacitor modules, braking modules and
 * calculated total capacitance. The signatures fix the order of the steps. Suitability values and
 * limits come first and are independent of each other. Flags need both. The final validation
 * results need the values, the limits and the flags.
 */
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.DomainModel.DcLinkCapacitance;

namespace Shared.DCLink.DomainServices.Interfaces;

public interface IDcLinkCapacitanceValidator
{
    DcLinkCapacitanceSuitabilityValues GetSuitabilityValues(IEnumerable<string> capacitorModules, IList<BrakingModuleValidationData> brakingModules, CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues);

    /// <summary>
    /// Undervoltage and line voltage are nullable, so limits can be requested before those values
    /// are known.
    /// </summary>
    DcLinkCapacitanceSuitabilityLimits GetSuitabilityLimits(IEnumerable<string> capacitorModules,
        CalculatedTotalCapacitanceValues calculatedTotalCapacitanceValues,
        ILineModuleDataForDcLink lineModuleData,
        Common.DomainModel.Commons.AmbientConditions ambientConditions,
        int numberOfParallelConnections,
        double? calculatedMinUnderVoltage,
        double? lineVoltage,
        IEnumerable<string> motorModuleOrderNumbers);

    DcLinkCapacitanceValidationResult GetValidationResults(ILineModuleDataForDcLink lineModuleData,
        DcLinkCapacitanceSuitabilityValues suitabilityValues,
        DcLinkCapacitanceSuitabilityLimits suitabilityLimits,
        DcLinkCapacitanceValidationFlags validationFlags);

    DcLinkCapacitanceValidationFlags GetValidationFlags(IEnumerable<string> motorModuleOrderNumbers,
        ILineModuleDataForDcLink lineModuleData,
        DcLinkCapacitanceSuitabilityValues suitabilityValues,
        DcLinkCapacitanceSuitabilityLimits suitabilityLimits);
}
