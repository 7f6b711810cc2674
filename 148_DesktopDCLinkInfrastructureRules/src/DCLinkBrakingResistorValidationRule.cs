/*
 * Reports an error on a DC link group when the braking resistor validation, marked valid, stored a
 * resistor suitability outcome of Error. Unlike the other braking rules, it reads a typed
 * ValidationResult directly from storage instead of deserializing a payload. The validation state
 * still comes from the integer stored under the single relevant property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.DCLink.Infrastructure.Rules;

/// <summary>
/// DCLinkBrakingResistorValidationRule
/// </summary>
public sealed class DCLinkBrakingResistorValidationRule : ValidationTriggeredRuleBase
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
    public override Guid RuleId { get { return Guid.Parse("6C3DCB38-66F1-11E7-9598-0800200C9A66"); } }

    public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        new List<string>()
        {
            "DcLinkBrakingResistorValidationState",
        };

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // The stored integer is cast without a range check; with no stored value the state is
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

        // A state other than Valid skips the suitability lookup and returns empty texts with None.
        if (validationState != ValidationState.Valid)
        {
            result = CalculationResultType.None;
        }
        else
        {
            // Both conditions must hold: a missing value or a Warning outcome leaves the empty
            // None result, and only Error produces this error.
            if (storage.TryGetValue(businessObjectId, "DcLinkBrakingResistorValidationResult", out ValidationResult validationResult) && validationResult == ValidationResult.Error)
            {
                title = "ID_BrakingResistor_Suitability";
                message = "ID_MsgErrorBrakingResistorIsNotSuitable";
                result = CalculationResultType.Error;
                return new TstCalculationResult(title, message, result);
            }
        }

        return new TstCalculationResult(title, message, result);
    }
}
