/*
 * Decides the validation entry shown for a line module device from values kept in persistent
 * storage. GetValidationState reads the stored validation state, and CreateTstCalculationResult
 * turns it into a title, message and result type. An invalid state gives an error at once, while a
 * valid one is checked against the stored dimensioning status, where the first failing check in a
 * fixed order picks the text. Most titles and messages are returned as text ids; the cable length
 * and parallel connection cases build translated, formatted text instead.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.LineModule;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.PlugIn.SerializationHelper;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;

using System.Globalization;

namespace Desktop.Converter.Infrastructure.Rules.LineModule;

public sealed class LineModuleStatusValidationRule(ISizerGlobalization globalization) : ValidationTriggeredRuleBase
{
    private readonly ISizerGlobalization _globalization = globalization;

    public override string Name => GetType().Name;

    /// <summary>
    /// Restricts the rule to devices of the line module sizer device type; no extensible group type
    /// is used.
    /// </summary>
    public override Guid[] DeviceorGroupTypeGuid => [LineModuleDeviceType.SizerDeviceTypeId];

    public override ExtensibleGroupType ExtGroupType => null;

    public override Guid RuleId => new("50F166E9-2F37-40A3-B852-D513FFBF2960");

    /// <summary>
    /// GetValidationState reads only the first name in this list.
    /// </summary>
    public override IReadOnlyList<string> RelevantStoragePropertyNames =>
    [
        "ValidationState_LM"
    ];

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        ArgumentNullException.ThrowIfNull(storage);

        // The state is stored as an int and cast to ValidationState. A missing entry counts as
        // NotValid.
        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int validationState))
        {
            return (ValidationState)validationState;
        }

        return ValidationState.NotValid;
    }

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        ArgumentNullException.ThrowIfNull(storage);

        // These defaults remain whenever no branch below changes them.
        var message = string.Empty;
        var title = "ID_ValidationLineModule";
        var resultType = CalculationResultType.None;

        // Any state other than Valid, including NotValid from a missing entry, gives an Error
        // without looking at the dimensioning status.
        if (ValidationState.Valid != validationState)
        {
            message = "ID_MsgErrorValidationLineModule";
            resultType = CalculationResultType.Error;

            return new TstCalculationResult(title, message, resultType);
        }

        // With no stored dimensioning status, a valid module yields the default title, an empty
        // message and result type None.
        if (!storage.TryGetValue(businessObjectId, "ValidationDimensioningState_LM", out LineModuleDimensioningStatus dimensioningStatus))
        {
            return new TstCalculationResult(title, message, resultType);
        }

        // The checks run in this order and only the first match sets the texts. A module with both
        // a power error and a line voltage error therefore reports only the power error.
        if (IsProductNotAvailable(dimensioningStatus))
        {
            message = "ID_Product_Not_Available";
            resultType = CalculationResultType.Warning;
        }
        else if (IsPowerError(dimensioningStatus))
        {
            title = "ID_ValidationLineModuleAgainstPowerRequirements";
            message = "ID_MsgErrorValidationLineModuleAgainstPowerRequirements";
            resultType = CalculationResultType.Warning;
        }
        else if (IsAmbientConditionError(dimensioningStatus))
        {
            title = "ID_ValidateLineModuleAgainst_AmbientConditions_Title";
            message = "ID_ValidateLineModuleAgainst_AmbientConditions_Message";
            resultType = CalculationResultType.Warning;
        }
        else if (IsDcLinkCapacitanceError(dimensioningStatus))
        {
            title = "ID_ValidateLineModuleAgainst_DcLinkCapacitance_Title";
            message = "ID_ValidateLineModuleAgainst_DcLinkCapacitance_Message";
            resultType = CalculationResultType.Warning;
        }
        else if (IsEffectivePowerCableLengthError(dimensioningStatus))
        {
            // Here the message is translated text, not an id: the template's {0} placeholder is
            // filled with an empty string.
            var template = _globalization.GetTranslatedText("ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Message", _globalization.GetCurrentCulture(), true);

            title = "ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Title";
            message = string.Format(CultureInfo.InvariantCulture, template, string.Empty);
            resultType = CalculationResultType.Warning;
        }
        else if (IsLineVoltageError(dimensioningStatus))
        {
            title = "ID_ValidationLineModuleAgainstLineVoltage";
            message = "ID_MsgErrorValidationLineModuleAgainstLineVoltage";
            resultType = CalculationResultType.Warning;
        }
        else if (IsVoltageCompatibilityError(dimensioningStatus))
        {
            title = "Sizer_ID_LineModuleSuitability_VoltageCompatibility";
            message = "Sizer_ID_LineModuleSuitability_VoltageCompatibility_Info";
            resultType = CalculationResultType.Warning;
        }
        else if (IsLineModuleTypeError(dimensioningStatus))
        {
            title = "ID_ValidationLineModuleAgainstLineModuleType";
            message = "ID_MsgErrorValidationLineModuleAgainstLineModuleType";
            resultType = CalculationResultType.Warning;
        }
        else if (IsCoolingMethodError(dimensioningStatus))
        {
            title = "ID_ValidationLineModuleAgainstLineModuleType";
            message = "ID_MsgErrorValidationLineModuleAgainstCoolingMethod";
            resultType = CalculationResultType.Warning;
        }
        else if (IsConstructionTypeError(dimensioningStatus))
        {
            title = "ID_ValidationLineModuleAgainstLineModuleType";
            message = "ID_MsgErrorValidationLineModuleAgainstTypeofConstruction";
            resultType = CalculationResultType.Warning;
        }
        else if (IsMaxParallelError(dimensioningStatus))
        {
            title = "Sizer_ID_LineModuleSuitability_MaxParallel_ErrorTitle";
            // The message is either translated, formatted text or a text id, depending on the
            // stored connection count.
            message = GetLineModuleMaxParallelErrorMessage(businessObjectId, storage);
            resultType = CalculationResultType.Warning;
        }
        else if (IsEffectivePowerCableLengthWarning(dimensioningStatus))
        {
            // Both the serialized configuration engine consequences and the stored effective cable
            // length are needed. If either is missing, this branch changes nothing, and the
            // default title, empty message and None remain.
            if (storage.TryGetValue(businessObjectId, "ConfigurationEngineConsequences", out string engineConsequences) &&
                storage.TryGetValue(businessObjectId, "ValidationEffectivePowerCableLength_LM", out double effectivePowerCableLength))
            {
                // The deserialized result is cast straight to a string-keyed dictionary, so any
                // other type throws InvalidCastException.
                var configConsequencies = ExtractLineModuleConfigurationConsequencies
                    .ExtractDimensioningData((Dictionary<string, object>)ConfigDataSerializationHelper.DeserializeConfigEngineConsequences(engineConsequences));

                title = "ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Title";
                message = GetEffectivePowerCableLengthWarningMessage(configConsequencies, effectivePowerCableLength);
                // Unlike the other branches, this one is only informational.
                resultType = CalculationResultType.Info;
            }
        }
        else if (IsPowerOverloadError(dimensioningStatus))
        {
            title = "Sizer_ID_Validation_LineModulePowerOverload_Title";
            message = "Sizer_ID_Validation_LineModulePowerOverload_Msg";
            resultType = CalculationResultType.Warning;
        }

        return new TstCalculationResult(title, message, resultType);
    }

    /// <summary>
    /// Any result other than Ok counts here, so a Warning also reports the product as unavailable.
    /// </summary>
    private static bool IsProductNotAvailable(LineModuleDimensioningStatus state)
    {
        return state.Ok_ProductAvailableInDatabase != ValidationResult.Ok;
    }

    private static bool IsPowerError(LineModuleDimensioningStatus state)
    {
        return state.Ok_Power == ValidationResult.Error;
    }

    private static bool IsAmbientConditionError(LineModuleDimensioningStatus state)
    {
        // Either an altitude error or an ambient temperature error triggers the ambient conditions
        // warning.
        return state.Environment.Ok_Altitude == ValidationResult.Error ||
               state.Environment.Ok_AmbientTemperature == ValidationResult.Error;
    }

    private static bool IsDcLinkCapacitanceError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.TotalCapacitanceOnDcLink == ValidationResult.Error;
    }

    private static bool IsEffectivePowerCableLengthError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.EffectivePowerCableLength == ValidationResult.Error;
    }

    private static bool IsLineVoltageError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.LineVoltage == ValidationResult.Error;
    }

    private static bool IsVoltageCompatibilityError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.VoltageCompatibility == ValidationResult.Error;
    }

    private static bool IsLineModuleTypeError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.LineModuleType == ValidationResult.Error;
    }

    private static bool IsCoolingMethodError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.CoolingMethodStatus == ValidationResult.Error;
    }

    private static bool IsConstructionTypeError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.LinemoduleConstructionStatus == ValidationResult.Error;
    }

    private static bool IsMaxParallelError(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.LineModuleMaxParallelStatus == ValidationResult.Error;
    }

    /// <summary>
    /// Matches only Warning; an Error on the same value is caught earlier by
    /// IsEffectivePowerCableLengthError.
    /// </summary>
    private static bool IsEffectivePowerCableLengthWarning(LineModuleDimensioningStatus state)
    {
        return state.DimensioningStatusMisc.EffectivePowerCableLength == ValidationResult.Warning;
    }

    private static bool IsPowerOverloadError(LineModuleDimensioningStatus state)
    {
        // Reads the Power group rather than DimensioningStatusMisc. As the last check, it is
        // reported only when every earlier check passes.
        return state.Power.Ok_LineModule_Power_Overload == ValidationResult.Error;
    }

    /// <summary>
    /// Builds the max-parallel message from the stored connection limit. Above 1, the translated
    /// template gets the count; for example, 3 fills its placeholder with "3" using the current
    /// culture. A value of 1 or less returns the plain text id untranslated, and a missing value
    /// gives an empty string.
    /// </summary>
    private string GetLineModuleMaxParallelErrorMessage(string businessObjectId, IPersistentStorage storage)
    {
        if (storage.TryGetValue(businessObjectId, "ValidationMaxParallelConnection_LM", out int maxParallelConnections))
        {
            if (maxParallelConnections > 1)
            {
                return string.Format(_globalization.GetTranslatedText("Sizer_ID_LineModuleSuitability_MaxParallel_ErrorMsg_Param", true), maxParallelConnections);
            }
            else
            {
                return "Sizer_ID_LineModuleSuitability_MaxParallel_ErrorMsg";
            }
        }

        return string.Empty;
    }


    /// <summary>
    /// Lists which cable categories the effective power cable length exceeds and places that list
    /// into the translated cable length message. configurationConsequences must not be null.
    /// </summary>
    private string GetEffectivePowerCableLengthWarningMessage(LineModuleConfigurationConsequences configurationConsequences, double effectivePowerCableLength)
    {
        if (configurationConsequences == null)
        {
            throw new ArgumentNullException(nameof(configurationConsequences), "configuration consequences are null");
        }

        var cablecategory = _globalization.GetTranslatedText("ID_Category", _globalization.GetCurrentCulture(), true);
        var and = _globalization.GetTranslatedText("ID_And", _globalization.GetCurrentCulture(), true);
        var message = _globalization.GetTranslatedText("ID_ValidateLineModuleAgainst_EffectivePowerCableLength_Message", _globalization.GetCurrentCulture(), true);
        var warningmessage = _globalization.GetTranslatedText("ID_ValidateLineModuleAgainst_EffectivePowerCableLength_WarningMessage", _globalization.GetCurrentCulture(), true);
        bool usedtogether = false;
        string categoryName2 = string.Empty;
        string categoryName3 = string.Empty;
        // A null limit, or one whose integer value is -1, is skipped, so that category never
        // appears.
        if (configurationConsequences.Cat2CableLimit != null)
        {
            if ((int)configurationConsequences.Cat2CableLimit != -1)
            {
                // Category 2 is added only when the significance helper judges the length greater
                // than the limit.
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(effectivePowerCableLength, (double)configurationConsequences.Cat2CableLimit))
                {
                    categoryName2 = cablecategory + " 2";
                }
            }
        }

        if (configurationConsequences.Cat3CableLimit != null)
        {
            if ((int)configurationConsequences.Cat3CableLimit != -1)
            {
                if (Siemens.Sizer.Significance.Compare.Double.IsGreater(effectivePowerCableLength, (double)configurationConsequences.Cat3CableLimit))
                {
                    categoryName3 = cablecategory + " 3";
                }
            }
        }

        // The translated "and" separator is used only when both categories are exceeded.
        if (!string.IsNullOrEmpty(categoryName2) && !string.IsNullOrEmpty(categoryName3))
        {
            usedtogether = true;
        }

        // Example: take translated category text C, a length of 120, a category 2 limit of 100 and
        // a category 3 limit of 50. Both names are set, and the arguments are "C 2", " A " (with A
        // the translated "and") and "C 3". With a category 3 limit of 150, only "C 2" is passed
        // and the other two are empty.
        string validationmessage = string.Format(CultureInfo.InvariantCulture, warningmessage, categoryName2, usedtogether ? " " + and + " " : string.Empty, categoryName3);
        // The finished category text fills the main message's placeholder.
        return string.Format(CultureInfo.InvariantCulture, message, validationmessage);
    }

}
