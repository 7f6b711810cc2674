/*
 * Recomputes the current consumption totals of consumers assigned to the power supply whenever an
 * assignment, the concurrency factor or the selected power supply changes. It writes the plain
 * sum, the maximum sum, the sum scaled by the concurrency factor, and a program text formatted
 * with the scaled sum. If any of the four target options is missing, nothing is written.
 * CalculateCurrentConsumption does the summing, and Execute applies the factor.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions
{
	internal class UpdateSumCurrentValues : TriggeredAction
	{
		private readonly ServiceWrapper _serviceWrapper;

		public UpdateSumCurrentValues(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
			_serviceWrapper = serviceWrapper;
		}

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "Consumer.AssignToPsu";
				yield return "Dc24VoltConcurrencyFactor";
				yield return "SelectedPowerSupply";
			}
		}

		public override void Execute(IGraph model,
			IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			var currentConsumptionSum = StructureHelper.GetCurrentConsumptionSum(model);
			if (null == currentConsumptionSum)
			{
				return;
			}
			var currentConsumptionMaxSum = StructureHelper.GetCurrentConsumptionMaxSum(model);
			if (null == currentConsumptionMaxSum)
			{
				return;
			}
			// A missing factor option or an empty value falls back to "100", which means a factor
			// of 1, so the weighted sum equals the plain sum.
			var concurrencyFactorString = StructureHelper.GetConcurrencyFactorOption(model)?.Value;
			if (string.IsNullOrEmpty(concurrencyFactorString))
			{
				concurrencyFactorString = "100";
			}
			var concurrencyFactorTextOption = StructureHelper.GetConcurrencyFactorTextOption(model);
			if (null == concurrencyFactorTextOption)
			{
				return;
			}
			var currentConsumptionWithConcurrencyFactorSum = StructureHelper.GetCurrentConsumptionWithConcurrencyFactorSum(model);
			if (null == currentConsumptionWithConcurrencyFactorSum)
			{
				return;
			}

			// The digits extracted from the factor string are parsed and divided by 100. For
			// example, 80 gives 0.8, and a plain sum of 5.0 then yields 4.0 as the weighted sum.
			var concurrencyFactor = double.Parse(concurrencyFactorString.ExtractDigits(), System.Globalization.NumberStyles.Any) / 100;
			var currentConsumption = CalculateCurrentConsumption(model);
			currentConsumptionSum.Value = currentConsumption.CurrentConsumption;
			currentConsumptionMaxSum.Value = currentConsumption.CurrentConsumptionMax;
			currentConsumptionWithConcurrencyFactorSum.Value = (currentConsumption.CurrentConsumption * concurrencyFactor);
			// The text is formatted from the value just stored in the weighted sum option, so it
			// must be written after that assignment.
			concurrencyFactorTextOption.Value = _serviceWrapper.GetProgramText("PsuAssistant.Consumers.ConcurrencyFactorText").SimpleFormat(currentConsumptionWithConcurrencyFactorSum.Value);
		}

		/// <summary>
		/// Sums the current and maximum consumption over all consumers assigned to the power
		/// supply, treating a missing or unset option as 0. For example, values 2.0, unset and 1.5
		/// give a current sum of 3.5.
		/// </summary>
		private CurrentConsumptionInfo CalculateCurrentConsumption(IGraph model)
		{
			double currentValueSum = 0, maxValueSum = 0;
			var consumers = StructureHelper.GetAllAssignToPsuConsumers(model);
			foreach (var consumer in consumers)
			{
				var current = StructureHelper.GetCurrentConsumptionOption(model, consumer);
				var max = StructureHelper.GetCurrentConsumptionMaxOption(model, consumer);
				currentValueSum += (null == current || !current.HasValue) ? 0 : current.Value;
				maxValueSum += (null == max || !max.HasValue) ? 0 : max.Value;
			}
			return new CurrentConsumptionInfo(currentValueSum, true, maxValueSum, true);
		}
	}
}
