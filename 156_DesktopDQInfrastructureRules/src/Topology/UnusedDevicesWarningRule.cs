/*
 * Warns when topology validation has stored a non-empty JSON list of unused endpoints for a
 * business object, and attaches a text listing them. It reads the same TopologyValidationState key
 * as the connection rules but derives directly from ValidationTriggeredRuleBase and tolerates a
 * null storage. States other than Done give Unknown. A Done state with no stored list, a null list
 * or an empty list gives Ok with empty texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Cyravex.Plugin;

using Newtonsoft.Json;

using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainModel.Endpoints;
using Shared.DQ.DomainServices.Extensions;

namespace Desktop.DQ.Infrastructure.Rules.Topology;

public sealed class UnusedDevicesWarningRule : ValidationTriggeredRuleBase
{
    /// <summary>
    /// The class is sealed, so GetType().Name always equals the class name.
    /// </summary>
    public override string Name => GetType().Name;

    public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

    public override ExtensibleGroupType ExtGroupType => null;

    public override Guid RuleId => Guid.Parse("6C3BA852-66F1-11E7-9598-0800200C9A66");

    public override IReadOnlyList<string> RelevantStoragePropertyNames => ["TopologyValidationState"];

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // A null storage makes the comparison null != true, which is true, so it is treated as
        // Uninitialized, the same as a missing key.
        return (
            storage?.TryGetValue(businessObjectId, "TopologyValidationState", out int value) != true)
            ? ValidationState.__Uninitialized__
            : (ValidationState)value;
    }

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        // Every early or fall-through return reports these defaults. That is why the null-list,
        // empty-list and missing-key paths all end as Ok with empty texts.
        CalculationResultType resultType = CalculationResultType.Ok;
        string title = string.Empty;
        string description = string.Empty;

        if (validationState != ValidationState.Done)
        {
            resultType = CalculationResultType.Unknown;
        }
        else
        {
            if (storage != null && storage.TryGetValue(businessObjectId, "DriveCliqUnusedEndpoints", out string driveCliqUnusedEndpoints))
            {
                // Deserialized with DriveCliqEndpointJsonConverter. Malformed JSON makes
                // JsonConvert throw out of this method rather than yield a result.
                var endpoints = JsonConvert.DeserializeObject<List<DriveCliqEndpoint>>(driveCliqUnusedEndpoints, new DriveCliqEndpointJsonConverter());
                if (endpoints == null) return new TstCalculationResult(title, description, resultType);

                // For example, a stored "[]" gives Ok here and falls through to the final return,
                // while one endpoint or more gives Warning.
                resultType = endpoints.Any() ? CalculationResultType.Warning : CalculationResultType.Ok;
                if (resultType == CalculationResultType.Warning)
                {
                    title = "ID_DriveCliqValidationMessage_Title";
                    description = "ID_DriveCliqValidationWarningMessage_UnusedDevices";
                    string driveCliqUnusedDeviceList = endpoints.GetUnusedDevicesText();
                    // The unused-device text is passed as a single-element extra argument array
                    // alongside the description identifier.
                    return new TstCalculationResult(title, description, resultType, [driveCliqUnusedDeviceList]);
                }
                
            }
        }
        return new TstCalculationResult(title, description, resultType);
    }
}
