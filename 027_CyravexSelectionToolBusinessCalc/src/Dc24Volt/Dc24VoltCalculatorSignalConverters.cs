/*
 * Derives the 24 V current of an article from its catalog active power at a fixed 24 V, and
 * reports the same figure as the maximum. An article draws from 1L, and so needs a 1L interface,
 * when it is a Module whose rated or minimum rated DC supply voltage is 24 V. It never supplies
 * 1L, and detailed calculation is off.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;


internal class Dc24VoltCalculatorSignalConverters : Dc24VoltCalculatorBase
{
    /// <summary>
    /// Absolute tolerance for the 24 V check, since the rated voltages arrive as doubles and exact
    /// equality could miss 24.
    /// </summary>
    private const double DoubleComparisonTolerance = 1e-8;

    public Dc24VoltCalculatorSignalConverters(IProductService productService) : base(productService)
    {
    }

    public override bool AreCurrentsDefinedByUser => false;

    public override bool SupportsDetailedCalculation(Device device)
    {
        return false;
    }

    
    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var article = NetworkHelper.GetArticleForNetworkInterface(solutionGraph, networkInterface);
        // A missing PowerActive counts as 0 W, which gives 0 A. For example, 1.2 W / 24 V = 0.05
        // A.
        var powerActive = ProductService.GetArticlePropertyValue(article.Mlfb, "PowerActive") ??
                          ValueWithUnit.Create(0, Unit.Watt);
        var voltage = ValueWithUnit.Create(24, Unit.Volt);

        return (powerActive / voltage).AsDouble();
    }
    
    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetCurrentConsumption(solutionGraph, networkInterface);
    }

    public override bool IsSuppliedBy1L(ISolutionGraph solutionGraph, Article article)
    {
        var temp1 = ProductService.GetArticlePropertyValue(article.Mlfb, "VoltageSupplyDcRated").AsDouble();
        var temp2 = ProductService.GetArticlePropertyValue(article.Mlfb, "VoltageSupplyDcRatedMin").AsDouble();
        // A match on either property is enough. For example, a rated value of 24.0 passes even if
        // the minimum rated value differs.
        var hasValidVoltage = Math.Abs(temp1 - 24) < DoubleComparisonTolerance ||
                              Math.Abs(temp2 - 24) < DoubleComparisonTolerance;

        return article is Module && hasValidVoltage;
    }

    public override bool IsSupplyFor1L(ISolutionGraph solutionGraph, Article article)
    {
        return false;
    }

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return IsSuppliedBy1L(solutionGraph, article);
    }
}
