/*
 * Validation-triggered rule base that turns the stored converter validation state and
 * DimensioningStatus into a frequency-converter result. Any state other than Valid is an Error. A
 * valid converter whose overload was not approved, but was calculated as Warning or Error, gets an
 * overload Info hint with its own title.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common.Validation;

namespace Desktop.Converter.Infrastructure.Rules.Common;

public abstract class OverloadInfoValidationRuleBase : ValidationTriggeredRuleBase
{
    protected abstract string StorageProperty { get; }

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        var message = string.Empty;
        var title = "ID_ValidationFreqConv";
        CalculationResultType result = CalculationResultType.Info;

        // Pending, Undefined and every other non-Valid state all land here.
        if (ValidationState.Valid != validationState)
        {
            message = "ID_MsgErrorValidationFreqConv";
            result = CalculationResultType.Error;
        }
        else if (storage.TryGetValue(businessObjectId, StorageProperty, out DimensioningStatus dimensioningStatus) && dimensioningStatus?.Load is { Ok_Converter_Overload: false })
        {
            if (dimensioningStatus.Load.Ok_Converter_Overload_Calculated == ValidationResult.Warning ||
                dimensioningStatus.Load.Ok_Converter_Overload_Calculated == ValidationResult.Error)
            {
                message = "ID_Msg_OverloadInfo_Converter";
                title = "ID_LoadCharacteristic_Overload";
                result = CalculationResultType.Info;
            }
        }

        return new TstCalculationResult(title, message, result);
    }

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames[0], out int validationStateInt))
        {
            return (ValidationState)validationStateInt;
        }

        return ValidationState.Undefined;
    }
}
