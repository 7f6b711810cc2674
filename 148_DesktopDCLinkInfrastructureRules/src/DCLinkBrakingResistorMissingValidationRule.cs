/*
 * Warns on a DC link group when its stored braking resistor validation, marked valid, reports a
 * missing braking resistor. GetValidationState casts the integer stored under the validation state
 * property, and CreateTstCalculationResult deserializes the separate validation payload and
 * inspects its missing resistor outcome. An Error and a Warning outcome there both become
 * CalculationResultType.Warning, so this rule never reports an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;

namespace Desktop.DCLink.Infrastructure.Rules;

public sealed class DCLinkBrakingResistorMissingValidationRule : ValidationTriggeredRuleBase
{
    /// <summary>
    /// Name
    /// </summary>
    public override string Name { get { return GetType().Name; } }

    /// <summary>
    /// DeviceorGroupType Guid
    /// </summary>
    public override Guid[] DeviceorGroupTypeGuid { get { return new Guid[] { DcLinkGroupType.GroupTypeId }; } }

    public override ExtensibleGroupType ExtGroupType { get { return null; } }

    /// <summary>
    /// RuleId
    /// </summary>
    public override Guid RuleId { get { return Guid.Parse("6C3B0C12-66F1-11E7-9598-0800200C9A66"); } }

    public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        new List<string>()
        {
            "DcLinkBrakingResistorValidationState",
        };

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // FirstOrDefault picks the one listed name; if no value is stored under it, the state is
        // Uninitialized.
        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationResult))
        {
            return (ValidationState)validationResult;
        }

        return ValidationState.Uninitialized;
    }

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        string title = string.Empty;
        string message = string.Empty;
        CalculationResultType result = CalculationResultType.None;

        // Non-valid states produce an empty None result without reading the payload.
        if (validationState != ValidationState.Valid)
        {
            result = CalculationResultType.None;
        }
        else
        {
            if (storage.TryGetValue(businessObjectId, "DcLinkBrakingResistorValidation", out string validationResults))
            {
                var deserializeData = SerializationHelperCommons.DeserializeData<ValidateDcLinkBrakingResistorResult>(validationResults);
                // With a null deserialization result, ?. makes both comparisons false and no
                // warning is raised; a stored outcome of Error, for example, maps to a Warning
                // result, while any other outcome leaves the empty None result.
                if (deserializeData?.ValidationResults.MissingBrakingResistorResult == ValidationResult.Error
                    || deserializeData?.ValidationResults.MissingBrakingResistorResult == ValidationResult.Warning)
                {
                    title = "ID_DcLink_BrakingModule_Missing_Resistor_Message_Title";
                    message = "ID_DcLink_BrakingModule_Missing_Resistor_WarningMessage";
                    result = CalculationResultType.Warning;
                    return new TstCalculationResult(title, message, result);
                }
            }
        }

        return new TstCalculationResult(title, message, result);
    }
}
