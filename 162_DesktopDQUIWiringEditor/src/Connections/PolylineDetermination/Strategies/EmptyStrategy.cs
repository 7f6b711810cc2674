/*
 * Strategy for a connection with neither endpoint; it yields an empty point list.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies;

public sealed class EmptyStrategy : IPolylineStrategy
{
    public IList<Point> DeterminePoints()
    {
        return Array.Empty<Point>();
    }
}
