/*
 * Keeps the default calculator's behaviour, except that currents are never user-defined and every
 * article other than a rack needs a 1L network interface, whatever its catalog data.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorSimaticCfu : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorSimaticCfu(IProductService productService) : base(productService)
    {
    }

    public override bool AreCurrentsDefinedByUser => false;
    
    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return article is not Rack;
    }
}
