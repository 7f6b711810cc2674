/*
 * Connects the shared load-current view model base to the calculation service's 2L value. It reads
 * and writes that value the same way as the 1L variant, and it also overrides IsEnabled.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

internal class LoadCurrent2LViewModel : LoadCurrentViewModelBase
{
    public LoadCurrent2LViewModel(IDc24VoltCalculationService calculationService, ISolutionGraph graph, Article article) : base(calculationService, graph, article)
    {
    }

    protected override double GetLoadCurrent(ISolutionGraph graph, Article article)
    {
        return CalculationService.GetLoadCurrent2L(graph, article);
    }

    protected override void SetLoadCurrent(double value, ISolutionGraph graph, Article article)
    {
        // As in the 1L variant, this uses the base's Graph and Article properties, not the method
        // parameters.
        CalculationService.SetLoadCurrent2L(Graph, Article, value);
    }

    public override bool IsEnabled
    {
        get
        {
            // The getter asks CanHaveLoadCurrent2L for this graph and article on every read and
            // never caches the answer.
            return CalculationService.CanHaveLoadCurrent2L(Graph, Article);
        }
    }
}
