/*
 * Validates that a line module's combi device has no more DMMs configured than its expansion motor
 * modules allow, and reports an error quoting the limits. The state comes from
 * "ValidationState_LM". When that state is Valid and the CombiDmmStatus in the stored
 * LineModuleDimensioningStatus is Error, the maximum expansion axis count is read from storage.
 * That count and a module count derived from it are formatted into a translated message. A state
 * other than Valid gives a generic warning.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.LineModule;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.LineModule.Validation;

namespace Desktop.Converter.Infrastructure.Rules.LineModule.Combi;

/// <summary>
///     This rule validates, if the combi device has to much dmms configured.
/// </summary>
public sealed class CombiDmmRule : ValidationTriggeredRuleBase
{
    private readonly ISizerGlobalization _globalization;

    public CombiDmmRule(ISizerGlobalization globalization)
    {
        _globalization = globalization;
    }

    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => [LineModuleDeviceType.SizerDeviceTypeId];
    public override ExtensibleGroupType ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("F86B22F8-1E28-4F2C-9855-8F14412240A8");
    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValidationState_LM" };

    /// <inheritdoc />
    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId) =>
        storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out var validationState)
            ? (ValidationState)validationState
            : ValidationState.Undefined;

    /// <inheritdoc />
    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                       string businessObjectId,
                                                                       ValidationState validationState)
    {
        var message = string.Empty;
        var title = "Sizer_ID_ValidationLineModuleValidateAgainstCombiDmm";
        var resultState = CalculationResultType.None;

        if (ValidationState.Valid != validationState)
        {
            // Not valid - should be never reached! (we are inside the ValidationTriggeredRulesWithErrorLevelIgnore)
            message = "ID_MsgErrorValidationLineModule";
            // This generic text id, at Warning level, is used for every state other than Valid.
            resultState = CalculationResultType.Warning;
        }
        else
        {
            // Validate CDM configuration issue: CombiDmmStatus 
            if (storage.TryGetValue<LineModuleDimensioningStatus>(businessObjectId, "ValidationDimensioningState_LM", out var dimState)
                && dimState.DimensioningStatusMisc.CombiDmmStatus == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error)
            {
                int expansionMmMaxAxes;
                storage.TryGetValue<int>(businessObjectId, "ExpansionMotorModuleMaxAxesCount_LM",
                                         out expansionMmMaxAxes);
                // Integer division counts each expansion motor module as two axes, and odd counts
                // round down. For example, 4 axes give 2 modules and 5 axes also give 2.
                var expansionMotorModuleCount = expansionMmMaxAxes / 2;

                // The translated template receives the module count as its first argument and the
                // axis count as its second, for example 2 and 4. The title stays a text id, while
                // the message is already translated.
                message = string.Format(_globalization.GetTranslatedText("Sizer_ID_MsgErrorValidationLineModuleValidateAgainsCombiDmm",
                                                                         _globalization.GetCurrentCulture()),
                                        expansionMotorModuleCount,
                                        expansionMmMaxAxes);
                resultState = CalculationResultType.Error;
            }
        }

        return new TstCalculationResult(title, message, resultState);
    }
}
