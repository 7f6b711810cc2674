/*
 * Reports a control electronics group whose stored validation result marks the maximum NX module
 * assignment as an error. GetValidationState reads the group's state as an int from the
 * "ControlElectronicsValidationState" storage property. CreateTstCalculationResult deserializes
 * the JSON stored under "ControlElectronicsValidationResult" and builds a titled message only when
 * that assignment is Error; otherwise it returns an empty result of type Unknown. The message text
 * depends on how many NX modules may be assigned.
 */
using Cyravex.Plugin;

using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Newtonsoft.Json;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

/// <summary>
/// A rule which checks the validation result for the maximum number of
/// NX modules assignable to the ControlElectronicsGroup.
/// </summary>
public class MaxNxModulesAssignmentRule : ValidationTriggeredRuleBase
{
	/// <summary>
	/// Supplies the translated message template and the current culture; only the message-building
	/// path uses it.
	/// </summary>
	private readonly ISizerGlobalization _globalization;

	/// <inheritdoc />
	public override string Name => GetType().Name;

	/// <inheritdoc />
	public override Guid[] DeviceorGroupTypeGuid =>
	[
		ControlElectronicsGroupType.ControlElectronicsGroupTypeId
	];

	/// <inheritdoc />
	public override ExtensibleGroupType ExtGroupType => ControlElectronicsGroupType.GetInstance();

	/// <inheritdoc />
	public override Guid RuleId => Guid.Parse("EF3BFB37-364D-4CCD-903E-E06AEA5DA406");

	/// <summary>
	/// Initializes a new instance of the <see cref="MaxNxModulesAssignmentRule"/> class.
	/// </summary>
	/// <param name="globalization">A reference to the <see cref="ISizerGlobalization"/>.</param>
	public MaxNxModulesAssignmentRule(ISizerGlobalization globalization)
	{
		_globalization = globalization;
	}

	/// <inheritdoc />
	public override IReadOnlyList<string> RelevantStoragePropertyNames => new string[]
	{
		"ControlElectronicsValidationState"
	};

	/// <inheritdoc />
	protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
	{
		// The first name in RelevantStoragePropertyNames is the storage key, and the stored int is
		// cast to ValidationState with no range check.
		if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int state))
		{
			return (ValidationState)state;
		}
		// No stored value for this object maps to Undefined.
		return ValidationState.Undefined;
	}

	/// <inheritdoc />
	protected override TstCalculationResult CreateTstCalculationResult(
		IPersistentStorage storage, string businessObjectId, ValidationState validationState)
	{
		if (storage.TryGetValue(
			businessObjectId, "ControlElectronicsValidationResult", out string result))
		{
			var deserializeResult = JsonConvert.DeserializeObject
				<ControlElectronicsValidationResult>(result);

			// Only Error is reported here; a Warning, any other value, or a null from
			// deserialization falls through to the empty result.
			if (deserializeResult is not null && deserializeResult.MaxNxModulesAssignment == ValidationResult.Error)
			{
				return GetTstCalculationResultForValidationResult(deserializeResult);
			}
		}

		// Empty title and message with type Unknown is the result when there is nothing to report
		// or no stored result.
		return new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Unknown);
	}

	private TstCalculationResult GetTstCalculationResultForValidationResult(ControlElectronicsValidationResult result)
	{
		var message = GetTstCalculationMessageForValidationResult(result);
		// This method is only reached after the Error check, so the type is always derived from an
		// Error value.
		var msgType = GetTstCalculationResultTypeForValidationResult(result.MaxNxModulesAssignment);

		return new TstCalculationResult(
			"ID_CE_ValidationMaxNxModulesTitle", message, msgType);
	}

	private string GetTstCalculationMessageForValidationResult(ControlElectronicsValidationResult result)
	{
		// With zero assignable modules the text id is returned unformatted in place of a count;
		// with 4, the template is formatted with 4.
		if (result.MaxAssignableNxModules == 0)
		{
			return "ID_CE_ValidationNxModulesNotSupported";
		}

		return string.Format(
			_globalization.GetTranslatedText(
				"ID_CE_ValidationMaxNxModulesMessage",
				_globalization.GetCurrentCulture(),
				true),
			result.MaxAssignableNxModules);
	}
}
