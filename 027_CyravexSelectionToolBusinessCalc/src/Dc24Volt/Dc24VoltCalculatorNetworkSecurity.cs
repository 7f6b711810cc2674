/*
 * Uses the default 24 V DC calculation. An article needs a 1L interface only when its product data
 * gives voltage type "DC" and a voltage of 24.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorNetworkSecurity : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorNetworkSecurity(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        var voltageType = GetStringFromProductData(article, "VoltageType");
        var voltage     = GetDoubleFromProductData(article, "Voltage");
        // A tolerance of double.Epsilon is below the spacing of doubles near 24, so only exactly
        // 24 passes.
        return voltageType.AsString(null, false) == "DC" && Math.Abs(voltage - 24) < double.Epsilon;
    }
}
