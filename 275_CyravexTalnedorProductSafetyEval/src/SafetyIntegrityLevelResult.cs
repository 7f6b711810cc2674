/*
 * Builds a calculation result from an error flag and a safety integrity level. Without an error it
 * is an Info result with no texts. With an error it becomes an Error result, and both its name and
 * its description text ids get the localized name of the level as their format parameter.
 */
using Cyravex.Plugin;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business
{
	public class SafetyIntegrityLevelResult : CalculationResult
	{
		public SafetyIntegrityLevelResult(bool hasError,
			Model.SafetyIntegrityLevel performanceLevel)
		{
			ResultType = CalculationResultType.Info;

			if (hasError)
			{
				DescriptionTextId = "SafetyEvaluation.SafetyIntegrityLevelMessage.Description";
				DescriptionFormatStringParameters = new object[]
				{
					new ProgramText($"SafetyEvaluation.SafetyIntegrityLevel.{performanceLevel}").Text
				};
				NameTextId = "SafetyEvaluation.PerformanceLevelMessage.Text";
				NameFormatStringParameters = new object[]
				{
					new ProgramText($"SafetyEvaluation.SafetyIntegrityLevel.{performanceLevel}").Text
				};
				ResultType = CalculationResultType.Error;
			}
		}

		public override string DescriptionTextId { get; }

		public override object[]? DescriptionFormatStringParameters { get; }

		public override string NameTextId { get; }

		public override object[] NameFormatStringParameters { get; }

		public override CalculationResultType ResultType { get; }
	}
}
