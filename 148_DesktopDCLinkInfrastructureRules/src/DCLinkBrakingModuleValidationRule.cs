/*
 * Raises an error on a DC link group when its stored braking resistor validation, marked valid,
 * contains a braking module flagged as incompatible with the master drive. The validation state
 * comes from the integer stored under the single relevant property name. The result comes from
 * deserializing the separate stored validation payload; a state other than Valid, a missing
 * payload or no flagged module each give a None result with empty texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkBrakingResistor;
using Shared.DCLink.DomainModel.BrakingResistor;

namespace Desktop.DCLink.Infrastructure.Rules;

public sealed class DCLinkBrakingModuleValidationRule : ValidationTriggeredRuleBase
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
    public override Guid RuleId { get { return Guid.Parse("6C3BA857-66F1-11E7-9598-0800200C9A66"); } }

    /// <summary>
    /// GetValidationState reads only the first entry, so the order of this list decides which key
    /// supplies the state.
    /// </summary>
    public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        new List<string>()
        {
            "DcLinkBrakingResistorValidationState",
        };

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationResult))
        {
            // The cast accepts any stored integer, whether or not it is a defined enum member; a
            // missing value maps to Uninitialized.
            return (ValidationState)validationResult;
        }

        return ValidationState.Uninitialized;
    }

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        string title = string.Empty;
        string message = string.Empty;
        CalculationResultType result = CalculationResultType.None;

        if (validationState != ValidationState.Valid)
        {
            result = CalculationResultType.None;
        }
        else
        {
            if (storage.TryGetValue(businessObjectId, "DcLinkBrakingResistorValidation", out string validationResults))
            {
                var deserializeData = SerializationHelperCommons.DeserializeData<ValidateDcLinkBrakingResistorResult>(validationResults);
                // A null deserialization result falls back to false through ?? false; Any stops at
                // the first module with IncompatibleMasterDrive set, and one such module among
                // several is enough for the error.
                if (deserializeData?.BrakingModuleValidationResults.Any(x => x.ValidationFlags.IncompatibleMasterDrive) ?? false)
                {
                    title = "ID_DcLink_BrakingModule_Incompatible_Module_Message_Title";
                    message = "ID_DcLink_BrakingModule_Incompatible_Module_ErrorMessage";
                    result = CalculationResultType.Error;
                    return new TstCalculationResult(title, message, result);
                }
            }
        }

        return new TstCalculationResult(title, message, result);
    }
}
