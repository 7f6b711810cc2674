/*
 * Derives a braking-resistor hint for DC link groups from values held in persistent storage. The
 * integer stored under DCLinkValidationState is read as a ValidationState. Only a Valid state goes
 * on to the stored validation result, where the validated axes are deserialized to choose between
 * a Warning hint and Ok. Any other state yields a None result with empty texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.DomainModel;

namespace Desktop.DCLink.Infrastructure.Rules;

public class HintAboutBrakingResistorSuitabilityValidationRule : ValidationTriggeredRuleBase
{
    public override string Name => GetType().Name;

    public override Guid[] DeviceorGroupTypeGuid { get; } = [DcLinkGroupType.GroupTypeId];

    public override ExtensibleGroupType? ExtGroupType => null;

    public override Guid RuleId => Guid.Parse("6c3a96e1-66f1-11e7-9598-0800200c9a66");

    public override IReadOnlyList<string> RelevantStoragePropertyNames { get; } = ["DCLinkValidationState"];

    protected override TstCalculationResult CreateTstCalculationResult(IPersistentStorage storage, string businessObjectId, ValidationState validationState)
    {
        string localizedMessage = string.Empty;
        string localizedTitle = string.Empty;
        CalculationResultType resultType = CalculationResultType.Error;
        if (ValidationState.Valid != validationState)
        {
            resultType = CalculationResultType.None;
            return new TstCalculationResult(localizedTitle, localizedMessage, resultType);
        }

        // Without a stored DCLinkValidationResult this branch is skipped, and the result keeps the
        // Error type set at the start, with an empty title and message.
        if (storage.TryGetValue(businessObjectId, "DCLinkValidationResult", out int validationResultState))
        {
            storage.TryGetValue(businessObjectId, "DCLinkValidatedAxes", out string? validatedAxes);
            IEnumerable<ConnectedAxes>? connectedAxes = SerializationHelperCommons.DeserializeData<List<ConnectedAxes>>(validatedAxes);
            // Only the first axis of the first connected set decides the drive type. A null or
            // empty list at any step leaves axisType null, which falls through to Ok.
            AxisDriveType? axisType = connectedAxes?.FirstOrDefault()?.Axes?.FirstOrDefault()?.AxisType;
            if ((axisType is AxisDriveType.CoupledSingleAxis or AxisDriveType.SingleAxis) && connectedAxes.Any())
            {
                localizedTitle = "ID_DcLink_AssignmentMessageTitle";
                localizedMessage = "ID_DcLink_BrakingResistorHintMessage";
                resultType = CalculationResultType.Warning;
            }
            else
            {
                localizedTitle = string.Empty;
                localizedMessage = string.Empty;
                resultType = CalculationResultType.Ok;
            }
        }

        return new TstCalculationResult(localizedTitle, localizedMessage, resultType);
    }

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // The key read is the first and only entry of RelevantStoragePropertyNames, so changing
        // that list changes what is read. A missing value maps to Uninitialized, which is not
        // Valid and therefore gives None.
        if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault()!, out int validationState))
        {
            return (ValidationState)validationState;
        }

        return ValidationState.Uninitialized;
    }
}
