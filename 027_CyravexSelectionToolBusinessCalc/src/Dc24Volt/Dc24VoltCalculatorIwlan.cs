/*
 * Handles 24 V DC for these devices with the default calculation. A 1L interface is needed only
 * when the product data gives "DC" as the voltage type.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorIwlan : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorIwlan(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return GetStringFromProductData(article, "VoltageType").AsString(null, false) == "DC";
    }
}
