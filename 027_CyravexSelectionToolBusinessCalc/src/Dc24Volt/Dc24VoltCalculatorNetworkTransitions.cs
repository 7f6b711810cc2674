/*
 * Uses the default 24 V DC calculation. Every article except a Rack is treated as needing a 1L
 * interface.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorNetworkTransitions : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorNetworkTransitions(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return article is not Rack;
    }
}
