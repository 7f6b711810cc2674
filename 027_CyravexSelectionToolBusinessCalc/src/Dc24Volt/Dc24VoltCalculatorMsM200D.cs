/*
 * Uses the default 24 V DC calculation but puts a floor under zero results. A nominal current of 0
 * or less becomes 0.1 A, and a maximum of 0 or less becomes 0.3 A. Only Module articles need a 1L
 * interface.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Shared_ValueWithUnitExtensions = Cyravex.Shared.Units.ValueWithUnitExtensions; // workaround for VS code

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorMsM200D : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorMsM200D(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var baseResult = base.GetCurrentConsumption(solutionGraph, networkInterface);
        // Any base value above zero passes through unchanged. Zero or a negative value is replaced
        // by 0.1 A, converted back to a double.
        return baseResult > 0d.As(Unit.Ampere).AsDouble() ? baseResult : 0.1.As(Unit.Ampere).AsDouble();
    }

    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        var baseResult = base.GetCurrentConsumptionMax(solutionGraph, networkInterface);
        // Same floor rule as the nominal current, with 0.3 A as the fallback.
        return baseResult > 0d.As(Unit.Ampere).AsDouble() ? baseResult : 0.3.As(Unit.Ampere).AsDouble();
    }

    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return article is Module;
    }
}
