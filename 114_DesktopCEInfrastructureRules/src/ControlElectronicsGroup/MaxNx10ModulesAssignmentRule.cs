using Cyravex.Plugin;

using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.CE.ApplicationServices.VS_ControlElectronicsValidation;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;

/// <summary>
/// A rule which checks the validation result for the assignment of a maximum
/// number of NX10 modules to the ControlElectronicsGroup.
/// </summary>
public class MaxNx10ModulesAssignmentRule : ValidationTriggeredRuleBase
{
	private readonly ISizerGlobalization _globalization;

	/// <inheritdoc />
	public override string Name => GetType().Name;

	/// <inheritdoc />
	public override Guid[] DeviceorGroupTypeGuid => new Guid[]
	{
		ControlElectronicsGroupType.ControlElectronicsGroupTypeId
	};

	/// <inheritdoc />
	public override ExtensibleGroupType ExtGroupType => ControlElectronicsGroupType.GetInstance();

	/// <inheritdoc />
	public override IReadOnlyList<string> RelevantStoragePropertyNames => new string[]
	{
		"ControlElectronicsValidationState"
	};

	/// <inheritdoc />
	public override Guid RuleId => Guid.Parse("48547E41-8FE7-4521-B69F-BFAED03B2120");

	/// <summary>
	/// Initializes a new instance of the <see cref="MaxNx10ModulesAssignmentRule"/> class.
	/// </summary>
	/// <param name="globalization">A reference to the <see cref="ISizerGlobalization"/>.</param>
	public MaxNx10ModulesAssignmentRule(ISizerGlobalization globalization)
	{
		_globalization = globalization;
	}

	/// <inheritdoc />
	protected override ValidationState GetValidationState(IPersistentStorage storage, string businessObjectId)
	{
		// The state is read from the first relevant property name, so reordering
		// RelevantStoragePropertyNames changes which key is read here.
		if (storage.TryGetValue(businessObjectId, RelevantStoragePropertyNames.FirstOrDefault(), out int state))
		{
			return (ValidationState)state;
		}
		// A missing or non-integer state is reported as Unknown rather than failing.
		return ValidationState.Undefined;
	}

	/// <inheritdoc />
	protected override TstCalculationResult CreateTstCalculationResult(
		IPersistentStorage storage, string businessObjectId, ValidationState validationState)
	{
		if (storage.TryGetValue(
			businessObjectId, "ControlElectronicsValidationResult", out string result))
		{
			var deserializeResult = Newtonsoft.Json.JsonConvert.DeserializeObject
				<ControlElectronicsValidationResult>(result);

			// This rule fires only when the overall NX check asks for a correction and the NX10
			// check is invalid, so the overall-limit rule and this one do not report the same
			// case.
			if (deserializeResult is not null
				&& deserializeResult.MaxNxModulesAssignment == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Warning
				&& deserializeResult.MaxNx10ModulesAssignment == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Error)
			{
				return GetTstCalculationResultForValidationResult(deserializeResult);
			}
		}

		// Empty title and message with type Unknown is the result when there is nothing to report
		// or no stored result.
		return new TstCalculationResult(string.Empty, string.Empty, Cyravex.Plugin.CalculationResultType.Unknown);
	}

	private TstCalculationResult GetTstCalculationResultForValidationResult(ControlElectronicsValidationResult result)
	{
		// The translated text takes the allowed NX10 count as its first format argument, for
		// example 4 gives a message naming 4 modules.
		var message = string.Format(
			_globalization.GetTranslatedText(
				"Sizer_ID_CE_ValidationMaxNx10ModulesMessage", _globalization.GetCurrentCulture(), true),
			result.MaxAssignableNx10Modules);
		// The message severity comes from the NX10 result, not from the overall NX result.
		var msgType = GetTstCalculationResultTypeForValidationResult(result.MaxNx10ModulesAssignment);

		return new TstCalculationResult(
			"Sizer_ID_CE_ValidationMaxNx10ModulesTitle", message, msgType);
	}
}
