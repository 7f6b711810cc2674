/*
 * Builds a failsafe-filtered view of the injected read-only graph, pairing it with the solution
 * graph and product service.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter.Graph;

public class FailsafeAdapter : IFailsafeAdapter
{
    private readonly IResolver _resolver;
    private readonly IReadOnlyGraph _readonlyGraph;

    public FailsafeAdapter(IResolver resolver, IReadOnlyGraph readonlyGraph)
    {
        _resolver = resolver;
        _readonlyGraph = readonlyGraph;
    }

    public IReadOnlyGraph Graph(Func<string, bool> filter)
    {
        // Both services are resolved on every call rather than stored, so each view uses whatever
        // the resolver returns at that moment.
        return new FailsafeReadOnlyGraph(_readonlyGraph, _resolver.Resolve<ISolutionGraph>(), _resolver.Resolve<IProductService>(), filter);
    }
}
