/*
 * Reports the arrangement validation outcome for DC link groups as a calculation result.
 * GetValidationState reads an integer stored under the single relevant property name and casts it
 * to ValidationState, or returns Uninitialized when nothing is stored. CreateTstCalculationResult
 * turns any non-valid state into an Error. For a Valid state, it derives the result from the
 * stored width, height and depth checks.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.DomainModel.Arrangement;

#endregion

namespace Desktop.DCLink.Infrastructure.Rules.Arrangement;

public class DCLinkArrangementValidationRule : ValidationTriggeredRuleBase
{
    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => [DcLinkGroupType.GroupTypeId];
    public override ExtensibleGroupType? ExtGroupType => null;

    public override IReadOnlyList<string> RelevantStoragePropertyNames =>
        ["DCLinkArrangementValidationState"];

    public override Guid RuleId => Guid.Parse("44599904-3e36-49bd-a42a-2a7e296751d3");

    protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
    {
        // FirstOrDefault yields the only listed key, "DCLinkArrangementValidationState". The
        // stored int is cast without a range check, so it must hold a ValidationState value.
        if (storage.TryGetValue(
                businessObjectId,
                RelevantStoragePropertyNames.FirstOrDefault()!,
                out int validationState))
        {
            return (ValidationState)validationState;
        }

        return ValidationState.Uninitialized;
    }

    protected override TstCalculationResult CreateTstCalculationResult(
        IPersistentStorage storage,
        string businessObjectId,
        ValidationState validationState)
    {
        // Stays Unknown when the state is Valid but no dimension result is stored.
        CalculationResultType result = CalculationResultType.Unknown;

        string title = string.Empty;
        string errorMessage = string.Empty;

        if (validationState != ValidationState.Valid)
        {
            // This Error has an empty title and message, since only the dimension path below sets
            // the text keys.
            result = CalculationResultType.Error;
        }
        else
        {
            // validation state is valid but resulttype may still be invalid

            if (storage.TryGetValue(businessObjectId, "ArrangementDimensionValidationResult", out string validationResultRaw))
            {
                var validationResult =
                    JsonConvert.DeserializeObject<DimensionValidationResult>(validationResultRaw);

                // The three axis flags are folded into one sum state first, and the inherited
                // mapping then picks the result type.
                result = GetTstCalculationResultTypeForValidationResult(
                    SumStateCalculator.GetSumState([
                        validationResult!.WidthValid,
                        validationResult.HeightValid,
                        validationResult.DepthValid
                    ]));

                // Only an Error gets message keys; any other mapped result keeps empty text.
                if (result == CalculationResultType.Error)
                {
                    title = "ID_MsgAboutDCLinkArrangementValidationTitle";
                    errorMessage = "ID_MsgAboutDCLinkArrangementValidationError";
                }
            }
        }

        return new TstCalculationResult(title, errorMessage, result);
    }
}
