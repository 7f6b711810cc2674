/*
 * Chooses the routing strategy that turns a connection's source and target endpoints into polyline
 * points. With both endpoints missing there are no points, and with one missing there is a
 * dangling stub. Otherwise the top-level/nested combination selects the strategy, and every
 * strategy shares the one BaseLineManager passed in.
 */
using System;
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies;
using Desktop.DQ.UI.WiringEditor.Enums;

namespace Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination;

public sealed class PolylineStrategyFactory
{
    private readonly BaseLineManager _baseLineManager;

    public PolylineStrategyFactory(BaseLineManager baseLineManager)
    {
        _baseLineManager = baseLineManager;
    }

    public IPolylineStrategy Create(UIEndpoint? source, UIEndpoint? target)
    {
        if (source is null && target is null)
        {
            return new EmptyStrategy();
        }

        // Reached only when exactly one endpoint is null, so source ?? target is never null here.
        if (source is null || target is null)
        {
            return new NotTerminatedStrategy(source ?? target);
        }

        var combination = UIEndpointHelper.GetUIEndpointCombination(source, target);
        return combination switch
        {
            UIEndpointCombination.TopLevel => new TopLevelStrategy(source, target, _baseLineManager),
            UIEndpointCombination.Nested => new NestedStrategy(source, target, _baseLineManager), 
            UIEndpointCombination.Mixed => new MixedStrategy(source, target, _baseLineManager),
            _ => throw new NotSupportedException($"Endpoint combination type: {combination} is not supported.")
        };
    }
}
