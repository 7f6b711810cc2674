/*
 * Uses the default 24 V DC calculation. An article needs a 1L interface only when its product data
 * states DC at exactly 24 volts.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorOpticalLinkModules : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorOpticalLinkModules(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        var voltageType = GetStringFromProductData(article, "VoltageType");
        var voltage     = GetDoubleFromProductData(article, "Voltage");
        // A difference below double.Epsilon is possible only at exactly 24.
        return voltageType.AsString(null, false) == "DC" && Math.Abs(voltage - 24) < double.Epsilon;
    }
}
