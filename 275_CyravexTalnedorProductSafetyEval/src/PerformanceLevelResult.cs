/*
 * Result of a performance level check: with no error it stays Ok with no texts; with an error it
 * becomes Error and fills title and description with the text for the given level.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business;

public class PerformanceLevelResult : CalculationResult
{
    public PerformanceLevelResult(bool hasError, PerformanceLevel performanceLevel)
    {
        // Set first so the early return below leaves an Ok result.
        ResultType = CalculationResultType.Ok;

        if (!hasError) return;

        DescriptionTextId = "SafetyEvaluation.PerformanceLevelMessage.Description";

        // The key is built from the enum value's name and resolved through ProgramText.
        DescriptionFormatStringParameters = [new ProgramText($"SafetyEvaluation.PerformanceLevel.{performanceLevel}").Text];

        NameTextId = "SafetyEvaluation.PerformanceLevelMessage.Text";

        NameFormatStringParameters = [new ProgramText($"SafetyEvaluation.PerformanceLevel.{performanceLevel}").Text];

        ResultType = CalculationResultType.Error;
    }

    public override string DescriptionTextId { get; }

    public override object[] DescriptionFormatStringParameters { get; }

    public override string NameTextId { get; }

    public override object[] NameFormatStringParameters { get; }

    public override CalculationResultType ResultType { get; }
}
