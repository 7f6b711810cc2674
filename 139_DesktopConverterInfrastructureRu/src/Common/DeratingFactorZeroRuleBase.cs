/*
 * Base for validation-triggered rules that report an Error when a stored boolean flag, named by
 * StorageProperty, marks a zero derating factor on the business object, and Info with an empty
 * message otherwise. The validation state comes from the first relevant storage property, read as
 * an int.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Converter.Infrastructure.Rules.Common;

public abstract class DeratingFactorZeroRuleBase : ValidationTriggeredRuleBase
{
    protected abstract string StorageProperty { get; }

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        var message = string.Empty;
        string title = "Sizer_ID_Converter_Validation_DeratingFactorZero_Title";
        CalculationResultType result = CalculationResultType.Info;

        // A missing value and a stored false both leave the Info result.
        if (storage.TryGetValue(businessObjectId, StorageProperty, out bool deratingFactorZero) && deratingFactorZero)
        {
            message = "Sizer_ID_Converter_Validation_DeratingFactorZero_Message";
            result = CalculationResultType.Error;
        }

        return new TstCalculationResult(title, message, result);
    }

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // The stored int is cast to the enum without a range check. If nothing is stored the state
        // is Undefined.
        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames[0], out int validationStateInt))
        {
            return (ValidationState)validationStateInt;
        }

        return ValidationState.Undefined;
    }
}
