/*
 * Persists the transform results carried by an AxisTransformChange: the factory builds a saver for
 * those results, which writes them into the change's graph inside a transaction.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.Axis.PlugIn.Types.GraphChangeHandlers;

public sealed class SetAxisTransformChanges : IGraphChangeHandler<AxisTransformChange>
{
    private readonly IAxisTransformSaverFactory _saverFactory;

    public SetAxisTransformChanges(IAxisTransformSaverFactory saverFactory)
    {
        _saverFactory = saverFactory;
    }

    public void Handle(AxisTransformChange graphChange)
    {
        // A null change or null results throw instead of being skipped.
        ArgumentNullException.ThrowIfNull(graphChange);
        ArgumentNullException.ThrowIfNull(graphChange.TransformResults);
        _saverFactory.Create(graphChange.TransformResults).SaveInTransaction(graphChange.Graph);
    }
}
