/*
 * Keeps the default calculator's behaviour with currents never user-defined, but decides from
 * catalog voltage data whether an article gets a 1L network interface.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;


internal class Dc24VoltCalculatorSimaticFde : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorSimaticFde(IProductService productService) : base(productService)
    {
    }

    public override bool AreCurrentsDefinedByUser => false;
    
    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        var voltage = ProductService.GetPropertyValueById(article.Mlfb, "Voltage");
        var voltageType = ProductService.GetPropertyValueById(article.Mlfb, "VoltageType").AsString();
        // Requires a DC or AC/DC voltage type and a Voltage of exactly 24 V, so an AC-only or 48 V
        // article gets no interface.
        return (voltageType == "DC" || voltageType == "AC/DC") && voltage == ValueWithUnit.Create(24.0, Unit.Volt);
    }
}
