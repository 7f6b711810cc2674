/*
 * Raises an error when the stored dimensioning status reports that the maximum motor speed check
 * of its VPM section failed. The status object is read from "ValFreqConv_DimState". On Error, both
 * title and message switch to the induced-voltage texts, and the result type is mapped from that
 * same validation result.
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
///     This rule is used to show the error notification for in case of motor operated beyond max speed
/// </summary>
public class FreqConvMaxSpeedErrorRule : ValidationTriggeredRuleBase
{
    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => [FrequencyConverterDeviceType.SizerDeviceTypeId];
    public override ExtensibleGroupType ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("6c3addaa-66f1-11e7-9598-0800200c9a66");
    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };

    /// <inheritdoc />
    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        return storage.TryGetValue<int>(businessObjectId, "ValFreqConv_VS", out var state) ? (ValidationState)state : ValidationState.Undefined;
    }

    /// <inheritdoc />
    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        var message = string.Empty;
        var title = "ID_ValidationFreqConv";
        var resultState = CalculationResultType.None;
        
        // The success flag is not checked. The null-conditional chain below covers a null status
        // or a null DimensioningStatusVpm, and either case leaves the result at None with the
        // default title.
        storage.TryGetValue<FreqConvDimensioningStatus>(businessObjectId, "ValFreqConv_DimState", out var dimState);

        if (dimState?.DimensioningStatusVpm?.Ok_MaxMotorSpeed == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error)
        {
            title = "ID_Msg_InducedVoltageTooHigh";
            message = "ID_MsgErrorMotorVPMMaxSpeedExceeded";
            // Mapping the value already known to be Error keeps the result type consistent with
            // the base class's mapping of validation results.
            resultState = GetTstCalculationResultTypeForValidationResult(dimState.DimensioningStatusVpm.Ok_MaxMotorSpeed);
        }

        return new TstCalculationResult(title, message, resultState);
    }
    
}
