/*
 * Validation-triggered rule base that reports pulse-frequency problems for a device whose
 * DimensioningStatus sits under StorageProperty. A non-Valid validation state gives a generic
 * Error. A valid state gives an Error only when the stored applicability flag is Error, with the
 * message chosen by whether a converter limit exists.
 */
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common.Validation;

namespace Desktop.Converter.Infrastructure.Rules.Common;

public abstract class PulseFrequencyLimitRuleBase : ValidationTriggeredRuleBase
{
    protected abstract string StorageProperty { get; }
    
    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        var message = string.Empty;
        var title = "ID_PulseFrequency";
        CalculationResultType result = CalculationResultType.Info;

        if (ValidationState.Valid != validationState)
        {
            message = "ID_PulseFrequencyLimit_ErrorMessage";
            result = CalculationResultType.Error;
        }
        else
        {
            // A null storage is rejected only on the Valid path, where it throws
            // InvalidOperationException instead of returning a result.
            if (storage is null)
            {
                throw new InvalidOperationException();
            }

            if (storage.TryGetValue(businessObjectId, StorageProperty, out DimensioningStatus storedDimensioningState) &&
                storedDimensioningState.PulseFrequency.Ok_Applicability == ValidationResult.Error)
            {
                // The helper returns "ID_PulseFrequency" for any non-null status, which is the
                // same as the default title.
                title = CommonMotorModuleRuleHelper.CheckPulseFrequency(storedDimensioningState).titleId;
                message = GetErrorMessage(storedDimensioningState);
                result = CalculationResultType.Error;
            }
        }

        var tstCalculationResult = new TstCalculationResult(title, message, result);
        return tstCalculationResult;
    }

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        if (storage is null)
        {
            throw new InvalidOperationException();
        }

        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames[0], out int validationStateInt))
        {
            return (ValidationState)validationStateInt;
        }

        return ValidationState.Undefined;
    }

    private string GetErrorMessage(DimensioningStatus storedDimensioningState)
    {
        // Example: a limit-exists flag of Error gives "Sizer_ID_PulseFrequencyLimit_NotValid",
        // while Ok or Warning falls back to the generic error text.
        if (storedDimensioningState.PulseFrequency.Ok_Converter_PulseFrequencyLimitExists == ValidationResult.Error)
        {
            return "Sizer_ID_PulseFrequencyLimit_NotValid";
        }

        return "ID_PulseFrequencyLimit_ErrorMessage";
    }
}
