/*
 * Builds the same failsafe-filtered graph view as the resolver-based adapter, but from a solution
 * graph and product service injected once through the constructor, so every view shares those
 * instances. The filter is supplied per call and is applied to each article's Mlfb.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter.Graph;

public class FailsafeAdapterCloud : IFailsafeAdapter
{
    private readonly IReadOnlyGraph _readOnlyGraph;
    private readonly ISolutionGraph _solutionGraph;
    private readonly IProductService _productService;

    public FailsafeAdapterCloud(IReadOnlyGraph readOnlyGraph, ISolutionGraph solutionGraph, IProductService productService)
    {
        _readOnlyGraph = readOnlyGraph;
        _solutionGraph = solutionGraph;
        _productService = productService;
    }

    public IReadOnlyGraph Graph(Func<string, bool> filter)
    {
        return new FailsafeReadOnlyGraph(_readOnlyGraph, _solutionGraph, _productService, filter);
    }
}
