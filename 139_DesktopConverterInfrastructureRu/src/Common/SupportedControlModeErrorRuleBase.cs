/*
 * Storage-triggered rule base that reports an Error when the selected control mode is not
 * supported by the motor module or converter. When reacts to changes of
 * "ValidationState_SelectedControlMode". Then maps each affected business object to an extensible
 * group and picks the first device of DeviceTypeId in it. It then either marks that device pending
 * or writes a result built from the stored state and the JSON ControlModeValidationInfo. The
 * translated error text is filled with the device's own translated name through
 * ISizerGlobalization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.Infrastructure.Rules.Common;

//Result range control mode not supported -> Error (MoMo or Converter)
public abstract class SupportedControlModeErrorRuleBase : IStorageTriggeredRule
{
    private readonly ISizerGlobalization _globalization;
    public string Name => GetType().Name;

    public abstract Guid[] DeviceorGroupTypeGuid { get; }
    public abstract Guid RuleId { get; }
    public abstract string DeviceTypeId { get; }
    public abstract string DeviceTextId { get; }
    public ExtensibleGroupType ExtGroupType => null;

    /// <summary>
    /// A new array is created on each access. Index 0 is the validation-state key read by
    /// GetValidationState.
    /// </summary>
    public IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "ValidationState_SelectedControlMode" };

    protected SupportedControlModeErrorRuleBase(ISizerGlobalization globalization) => _globalization = globalization;

    public bool When(IEnumerable<PersistentStorageChange> changeSet)
    {
        // A null change set counts as relevant here, but Then returns without work when its change
        // set is null.
        if (changeSet is null)
        {
            return true;
        }

        return StorageChangeHelper.DoChangesContainRelevantChanges(changeSet, null, RelevantStoragePropertyNames);
    }
    public void Then(IStatusCalculationService statusCalculationService, IPersistentStorage storage, IReadOnlyGraph graph, IEnumerable<PersistentStorageChange> changeSet)
    {
        // Any null argument ends the run without touching the status service.
        if (statusCalculationService is null || storage is null || graph is null || changeSet is null)
        {
            return;
        }

        var businessObjectIds = StorageChangeHelper.GetRelevantBusinessObjectIds(changeSet, RelevantStoragePropertyNames);
        foreach (var businessObjectId in businessObjectIds)
        {
            if (string.IsNullOrEmpty(businessObjectId))
            {
                continue;
            }

            // A business object without an extensible group, or whose group holds no device of
            // this type, is skipped. When the group holds several such devices, only the first one
            // found gets the result.
            var deviceId = graph.GetExtensibleGroup(businessObjectId)
                ?.GetDevices().FirstOrDefault(device => device.DeviceType.DeviceTypeId == DeviceTypeId)
                ?.Id;

            if (string.IsNullOrEmpty(deviceId))
            {
                continue;
            }

            var validationState = GetValidationState(storage, businessObjectId);
            // Pending is signalled through SetPending and no result is built. Undefined, meaning
            // no state is stored, writes nothing.
            if (validationState == ValidationState.Pending)
            {
                statusCalculationService.SetPending(deviceId, RuleId);
                continue;
            }

            if (validationState == ValidationState.Undefined)
            {
                continue;
            }

            // The return value is ignored; if the result is absent, validationResult stays null
            // and no info is deserialized, so the result falls back to Info.
            storage.TryGetValue(businessObjectId, "ValidationResult_SelectedControlMode", out string validationResult);
            var validateControlModesResult = validationResult is null ? null : JsonConvert.DeserializeObject<ControlModeValidationInfo>(validationResult);

            var tstCalculationResult = CreateTstCalculationResult(validationState, validateControlModesResult);
            statusCalculationService.UpdateResult(deviceId, RuleId, tstCalculationResult);
        }
    }

    private ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames[0], out int validationStateInt))
        {
            return (ValidationState)validationStateInt;
        }

        return ValidationState.Undefined;
    }

    /// <summary>
    /// Only a Valid state whose info flags incompatibility yields the Error. A missing info, a
    /// false flag or any other state gives Info with an empty title and message.
    /// </summary>
    private TstCalculationResult CreateTstCalculationResult(ValidationState validationState, ControlModeValidationInfo validateControlModesResult)
    {
        var message = string.Empty;
        var title = string.Empty;
        CalculationResultType result = CalculationResultType.Info;

        //Fehler kann für Converter und MoMo entstehen
        if (validationState == ValidationState.Valid && validateControlModesResult?.MotorOrConverterNotCompatibleError == true)
        {
            title = "Sizer_ID_SupportedControlModes_Title";
            // The translated error text is used as a composite format string with the translated
            // device name as {0}. string.Format throws FormatException if the text refers to a
            // higher index.
            message = string.Format(_globalization.GetTranslatedText("Sizer_ID_SupportedControlModes_Converter_Error", _globalization.GetCurrentCulture(), true), _globalization.GetTranslatedText(DeviceTextId, _globalization.GetCurrentCulture(), true));
            result = CalculationResultType.Error;
        }

        return new TstCalculationResult(title, message, result);
    }
}
