/*
 * Reports the configuration engine's result for a frequency converter as a notification with an
 * empty title. The validation state comes from the first relevant storage key. Only when that
 * state is Valid are the stored ResultState and status message read. Every other state returns Ok
 * with an empty message.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter;

/// <summary>
///     This rule is used to show the error notification for device configuration status message
/// </summary>
public class FreqConvConfigurationEngineStatusRule : ValidationTriggeredRuleBase
{
    public override string Name => GetType().Name;

    public override Guid RuleId => Guid.Parse("6c3a6fd7-66f1-11e7-9598-0800200c9a66");

    public override Guid[] DeviceorGroupTypeGuid => [FrequencyConverterDeviceType.SizerDeviceTypeId];
    public override ExtensibleGroupType ExtGroupType => null;
    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };

    /// <summary>
    /// Indexing RelevantStoragePropertyNames keeps the key read here in step with the list the rule
    /// declares as relevant. That list is built anew on each access.
    /// </summary>
    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
        => storage.TryGetValue<int>(businessObjectId, RelevantStoragePropertyNames[0], out var state)
            ? (ValidationState)state
            : ValidationState.Undefined;

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage,
                                                                       string businessObjectId,
                                                                       ValidationState validationState)
    {
        // Ok is the starting value, so any validation state other than Valid produces an Ok result
        // rather than None.
        var state = CalculationResultType.Ok;
        var message = string.Empty;

        if (validationState == ValidationState.Valid)
        {
            if (storage.TryGetValue<ResultState>(businessObjectId, "ConfigurationEngineStatus", out var configurationEngineStatus))
            {
                state = CommonFunctionsForConfigurationEngine.MapConfigurationResultState2CalculationResultType(
                    configurationEngineStatus);
            }
            else
            {
                // A Valid state with no stored engine status yields None, so no notification level
                // is claimed.
                state = CalculationResultType.None;
            }

            // The status message is read whether or not an engine status was found, so a message
            // can accompany a None result.
            storage.TryGetValue(businessObjectId, "ConfigurationEngineStatusMessage", out message);
        }

        return new TstCalculationResult(string.Empty, message, state);
    }
}
