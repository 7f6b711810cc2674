using Cyravex.Business.SelectionTool.Services;

using SolutionModel = Cyravex.Business.SelectionTool.Model.ISolutionGraph;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt
{
  /// <summary>
  /// See the ET200pro clean 'behind the bus' concept for further details.
  /// </summary>
  internal sealed class Dc24VoltCalculatorEt200Clean : Dc24VoltDefaultCalculator
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="productService">The articles service to work with.</param>
    public Dc24VoltCalculatorEt200Clean(IProductService productService)
      : base(productService)
    {
    }

    /// <summary>
    /// Returns if infeed can be added to the given module for 2L.
    /// </summary>
    public override bool CanHaveInfeed2L(SolutionModel solutionGraph, Cyravex.Business.SelectionTool.Model.Article article)
    {
      // This lets every module take a 2L infeed, whatever its type.
      return true;
    }
  }
}
