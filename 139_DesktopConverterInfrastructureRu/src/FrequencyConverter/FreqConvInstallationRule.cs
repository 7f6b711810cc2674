/*
 * Raises an installation error for a frequency converter when the stored dimensioning status marks
 * the installation check as Error. The validation state is the integer under "ValFreqConv_VS". The
 * check itself reads the FreqConvDimensioningStatus under "ValFreqConv_DimState" and ignores the
 * validationState argument.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using Newtonsoft.Json.Linq;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter;

public class FreqConvInstallationRule : ValidationTriggeredRuleBase
{
    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => [FrequencyConverterDeviceType.SizerDeviceTypeId];
    public override ExtensibleGroupType ExtGroupType => null;
    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };

    public override Guid RuleId => Guid.Parse("81C1C033-B7E4-4310-AEB6-0C023294FCF4");

    /// <summary>
    /// A stored integer is cast directly to ValidationState, and no stored value gives Undefined.
    /// </summary>
    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId) =>
        storage.TryGetValue(businessObjectId, "ValFreqConv_VS", out int state)
            ? (ValidationState)state
            : ValidationState.Undefined;

    /// <inheritdoc />
    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                       string businessObjectId,
                                                                       ValidationState validationState)
    {
        var message = string.Empty;
        var title = "Sizer_ID_FreqConv_Validation_Installation_Title";
        var resultState = CalculationResultType.None;

        // Only Error triggers the message. Warning or Ok installation results, or no stored
        // status, keep type None and an empty message, while the title is still returned.
        if (storage.TryGetValue<FreqConvDimensioningStatus>(businessObjectId, "ValFreqConv_DimState", out var dimState)
            && dimState.Ok_Installation == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error)
        {
            message = "Sizer_ID_FreqConv_Validation_Installation_Message";
            // Error is set directly here, instead of being mapped from the validation result as
            // the derating and max-speed rules do.
            resultState = CalculationResultType.Error;
        }

        return new TstCalculationResult(title, message, resultState);
    }
}
