/*
 * Connects the shared load-current view model base to the calculation service's 1L value. It reads
 * the value with GetLoadCurrent1L and stores edits with SetLoadCurrent1L.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;

internal class LoadCurrent1LViewModel : LoadCurrentViewModelBase
{
    public LoadCurrent1LViewModel(IDc24VoltCalculationService calculationService, ISolutionGraph graph, Article article) : base(calculationService, graph, article)
    {
    }

    protected override double GetLoadCurrent(ISolutionGraph graph, Article article)
    {
        return CalculationService.GetLoadCurrent1L(graph, article);
    }

    protected override void SetLoadCurrent(double value, ISolutionGraph graph, Article article)
    {
        // This passes the base's Graph and Article properties rather than this method's graph and
        // article parameters.
        CalculationService.SetLoadCurrent1L(Graph, Article, value);
    }
}
