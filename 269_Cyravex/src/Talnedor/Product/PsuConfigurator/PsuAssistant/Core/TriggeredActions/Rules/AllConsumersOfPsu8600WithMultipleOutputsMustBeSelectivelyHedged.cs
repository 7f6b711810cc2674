using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
	/// <summary>
	/// Restricts available choices, if the user has not selectively hedged every consumer 
	/// but configured a plugged 8600 PSU with more than one output 
	/// </summary>
	internal class AllConsumersOfPsu8600WithMultipleOutputsMustBeSelectivelyHedged : BaseRuleTrigger
	{
		public AllConsumersOfPsu8600WithMultipleOutputsMustBeSelectivelyHedged(ServiceWrapper serviceWrapper) : base(serviceWrapper)
		{
		}

		protected override IConfigurationConstraint GetConfigurationConstraint(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			// Supplies that are not a multi-output 8600 return no constraint, so completion is
			// never blocked for them.
			if (!ShouldTriggerRun(model))
			{
				SetErrorText(null, model);
				return ConfigurationConstraint.None;
			}

			// Once every consumer is selectively hedged, no constraint is returned and completion
			// is allowed again.
			if (!IsRuleViolated(model))
			{
				SetErrorText(null, model);
				return ConfigurationConstraint.None;
			}
			ConfigurationConstraint constraint = new ConfigurationConstraint();

			UserSelectionConfiguratorComposition page = StructureHelper.GetCnxExtensionModulesPage(model);
			// Blocking the CNX extension modules page and the selectivity units list keeps the
			// user on the choices that can resolve the violation.
			constraint.AddPages(page);

			UserSelectionConfiguratorList unitList = StructureHelper.GetSelectivityModulesUnits(model);
			constraint.AddOptions(unitList);

			string errorText = ServiceWrapper.TextProvider.GetText("PsuAssistant.Rule.AllConsumersOfPsu8600WithMultipleOutputsMustBeSelectivelyHedged");
			// The text is written to the page's error option as well as to the constraint, so it
			// appears in both places.
			SetErrorText(errorText, model);

			constraint.LocalizedErrorText = errorText;
			return constraint;
		}

		/// <summary>
		/// Sets the error text option
		/// </summary>
		/// <param name="errorText">The error text.</param>
		/// <param name="model">The model.</param>
		private void SetErrorText(string errorText, IGraph model)
		{
			UserSelectionConfiguratorOptionalString errorOption = StructureHelper.GetCnxErrorOption(model);
			// This assumes the error option exists, since a null option would throw here.
			errorOption.Value = errorText;
		}
		
		/// <summary>
		/// Determines whether the rule is violated.
		/// </summary>
		private bool IsRuleViolated(IGraph model)
		{
			IEnumerable<IConsumer> notSelectivelyHedgedConsumers = StructureHelper.GetNotSelectivelyHedgedConsumers(model);
			return notSelectivelyHedgedConsumers.Any();
		}
		
		/// <summary>
		/// Determines whether this rule should trigger.
		/// </summary>
		private bool ShouldTriggerRun(IGraph model)
		{
			return HasUserSelected8600WithMoreThanOneOutput(model);
		}

		/// <summary>
		/// Determines whether the user already selected an 8600 PSU with more than one output
		/// </summary>
		/// <param name="model">The model.</param>
		private bool HasUserSelected8600WithMoreThanOneOutput(IGraph model)
		{
			string selectedPowerSupplyMlfb = StructureHelper.GetSelectedPowerSupply(model);
			bool is8600 = ServiceWrapper.ProductService.IsMemberOfDeviceType(selectedPowerSupplyMlfb, "SitopPsu8600");
			// Uses the same more-than-one-output test as IsSelectiveHedgingPsu, so this rule and
			// the automatic assignment apply to the same supplies.
			bool moreThanOneOutput = ServiceWrapper.ProductService.GetArticlePropertyValue(selectedPowerSupplyMlfb, "OutputsCount").AsInt() > 1;
			return is8600 && moreThanOneOutput;
		}
	}
}
