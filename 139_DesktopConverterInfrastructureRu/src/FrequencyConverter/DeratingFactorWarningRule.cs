/*
 * Turns the stored frequency-converter dimensioning status into a warning notification when its
 * derating-factor check reports a warning. The validation state is the integer stored under
 * "ValFreqConv_VS". The result is built from the status object stored under
 * "ValFreqConv_DimState". Any other derating status keeps the title but gives an empty message and
 * result type None.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter;

/// <summary>
///     This rule is used to show the warning notification for device configuration status message
/// </summary>
public sealed class DeratingFactorWarningRule : ValidationTriggeredRuleBase
{
    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => [FrequencyConverterDeviceType.SizerDeviceTypeId];
    public override ExtensibleGroupType ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("6c3a6fdd-66f1-11e7-9598-0800200c9a66");
    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };

    /// <inheritdoc />
    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // A stored integer is cast directly to ValidationState, and a missing entry maps to
        // Undefined.
        return storage.TryGetValue(businessObjectId, "ValFreqConv_VS", out int state) ? (ValidationState)state : ValidationState.Undefined;
    }

    /// <inheritdoc />
    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        var message = string.Empty;
        var title = "ID_ValidationFreqConv";
        var resultState = CalculationResultType.None;
        
        // Only Warning counts here. An Error or Ok derating status, or no stored status at all,
        // leaves the message empty and the type None, while the title is still returned. The
        // validationState argument is not consulted.
        if (storage.TryGetValue<FreqConvDimensioningStatus>(businessObjectId, "ValFreqConv_DimState", out var dimState)
            && dimState.DeratingFactorStatus == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning)
        {
            message = "ID_MsgWarningNoDeratingData";
            resultState = GetTstCalculationResultTypeForValidationResult(dimState.DeratingFactorStatus);
        }

        return new TstCalculationResult(title, message, resultState);
    }
}
