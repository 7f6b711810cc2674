/*
 * Calculation result for a ValueWithUnit that also carries its Article, with Complete status from
 * the base constructor.
 */
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
  public class ExtendedCalculationResult : CalculationResult
  {
    public ExtendedCalculationResult(ValueWithUnit value, Article article)
        : base(value)
    {
      Article = article;
    }

    public Article Article { get; }
  }
}
