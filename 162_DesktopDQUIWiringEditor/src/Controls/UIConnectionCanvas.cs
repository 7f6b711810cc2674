/*
 * Hosts the connection elements and keeps them in step with the editor's base-line manager and a
 * per-connection list of cutter rectangles. Creation filters out connections that are not to be
 * shown, routes the polyline with a strategy from the factory, then adds the element. Rendering
 * turns each segment into a thin rectangle and excludes the other connections' cutters, leaving
 * gaps where lines cross. The manager and factory come from the parent WiringEditor on Loaded, so
 * creating and deleting need a loaded canvas.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Desktop.Common.UI.Extensions;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Desktop.DQ.UI.WiringEditor.Connections;
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination;
using Desktop.DQ.UI.WiringEditor.Connections.PolylineDetermination.Strategies;

namespace Desktop.DQ.UI.WiringEditor.Controls;

public sealed class UIConnectionCanvas : Canvas
{
    private BaseLineManager _baseLineManager;
    private PolylineStrategyFactory _polylineStrategyFactory;
    /// <summary>
    /// Keyed by connection; each value is a lazy sequence, so it is re-evaluated from the
    /// connection's current PolylinePoints every time a render enumerates it.
    /// </summary>
    private readonly Dictionary<UIConnection, IEnumerable<Geometry>> _lineCutterGeometries;

    public IEnumerable<UIConnection> UIConnections => Children.OfType<UIConnection>();
    public UIConnection SelectedUIConnection { get; private set; }

    public UIConnectionCanvas()
    {
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;

        _lineCutterGeometries = [];
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        _baseLineManager = this.FindVisualParent<WiringEditor>()!.BaseLineManager;
        _polylineStrategyFactory = new PolylineStrategyFactory(_baseLineManager);
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        // Detaches both handlers, so OnLoaded runs only for the first load of this instance.
        Loaded -= OnLoaded;
        Unloaded -= OnUnloaded;
    }

    /// <summary>
    /// Create a UI element by using the minimal version of the ConnectionViewModel
    /// </summary>
    public void CreateUIConnection(ConnectionViewModel connection, UIEndpoint sourceEndpoint, UIEndpoint targetEndpoint)
    {
        UIConnection uiConnection = GetUiConnection(connection, sourceEndpoint, targetEndpoint);

        if (uiConnection is null)
        {
            return;
        }

        // Points are set before the element joins Children, so its first render already uses the
        // routed polyline.
        DetermineAndSetPolylinePoints(uiConnection);
        AddUIConnection(uiConnection);
    }
    public static UIConnection GetUiConnection(ConnectionViewModel connection, UIEndpoint sourceEndpoint, UIEndpoint targetEndpoint)
    {
        // Connections that conflict with a predefined one are never drawn. A missing endpoint is
        // accepted only for connections between control units, in which case the returned element
        // carries the null endpoint.
        if (connection.HasConflictWithPredefined)
        {
            return null;
        }
        if (sourceEndpoint is null || targetEndpoint is null)
        {
            if (!connection.IsConnectionBetweenControlUnits)
            {
                return null;
            }
        }

        return new UIConnection(connection.Id, sourceEndpoint, targetEndpoint, connection.IsPredefined)
        {
            DataContext = connection
        };
    }

    public void DeleteUIConnection(UIConnection uiConnection)
    {
        if (uiConnection is null)
        {
            return;
        }

        // Releases the base-line segments the polyline occupied before the element and its cutter
        // entry are removed.
        _baseLineManager.DeleteBaseLineSegmentByPoints(uiConnection.PolylinePoints);

        Children.Remove(uiConnection);
        _lineCutterGeometries.Remove(uiConnection);
    }
    public void DeleteAllUIConnections(bool resetBaseLines)
    {
        // Clears the selection first; Children.Clear also removes any non-connection child of the
        // canvas.
        SelectedUIConnection = null;
        _baseLineManager.DeleteAllBaseLineSegments(resetBaseLines);

        Children.Clear();
        _lineCutterGeometries.Clear();
    }

    public void SelectUIConnection(string id)
    {
        // Deselects the previous connection before searching; an unknown id leaves nothing
        // selected, and with duplicate ids the first child wins.
        if (SelectedUIConnection is not null)
        {
            SelectedUIConnection.IsSelected = false;
        }

        SelectedUIConnection = UIConnections.FirstOrDefault(c => c.Id == id);
        if (SelectedUIConnection is not null)
        {
            SelectedUIConnection.IsSelected = true;
        }
    }

    private void AddUIConnection(UIConnection uiConnection)
    {
        if (uiConnection is null)
        {
            return;
        }

        Children.Add(uiConnection);
        _lineCutterGeometries.Add(uiConnection, GetLineCutterGeometries(uiConnection));
    }
    private void DetermineAndSetPolylinePoints(UIConnection uiConnection)
    {
        if (uiConnection is null)
        {
            return;
        }

        IPolylineStrategy strategy = _polylineStrategyFactory.Create(uiConnection.SourceEndpoint, uiConnection.TargetEndpoint);
        uiConnection.PolylinePoints = strategy.DeterminePoints();
    }

    private static IEnumerable<Geometry> GetLineCutterGeometries(UIConnection uiConnection)
    {
        foreach (var segment in uiConnection.GetPolylineSegments())
        {
            if (segment.P1.Y != segment.P2.Y)
            {
                continue;
            }

            // Only horizontal segments become cutters: a segment from (10, 50) to (80, 50) yields
            // a rectangle spanning X 10 to 80 and Y 45 to 54, so other connections' vertical lines
            // crossing it get a gap.
            var p1 = new Point(segment.P1.X, segment.P1.Y - 5);
            var p2 = new Point(segment.P2.X, segment.P2.Y + 4);

            yield return new RectangleGeometry(new Rect(p1, p2));
        }
    }
    public void RenderUIConnection(DrawingContext drawingContext, UIConnection uiConnection)
    {
        // Each segment gets a minimal thickness of 0.1 so that it forms a rectangle
        // which can be cut by the crossing segments.
        GeometryGroup lineGeometry = new()
        {
            Children = new GeometryCollection(uiConnection.GetPolylineSegments().Select(segment =>
            {
                // Orders the ends by X, then widens the degenerate axis by 0.1: a horizontal
                // segment from (80, 50) to (10, 50) becomes the rectangle X 10 to 80, Y 49.9 to
                // 50, and a vertical one gains 0.1 in width.
                var start = segment.P1.X <= segment.P2.X ? segment.P1 : segment.P2;
                var end = segment.P1.X <= segment.P2.X ? segment.P2 : segment.P1;

                if (start.Y == end.Y)
                {
                    start.Y -= 0.1;
                }
                else
                {
                    start.X -= 0.1;
                }

                return new RectangleGeometry(new Rect(start, end));
            }))
        };
        GeometryGroup lineCutterGeometry = new()
        {
            Children = new GeometryCollection(
                _lineCutterGeometries
                    .Where(x => x.Key != uiConnection)
                    .SelectMany(x => x.Value))
        };

        CombinedGeometry geometry = new(GeometryCombineMode.Exclude, lineGeometry, lineCutterGeometry);

        // Both pens stroke the same outline with no fill; the tolerance pen is drawn first so the
        // line pen lies on top.
        drawingContext.DrawGeometry(null, uiConnection.ToleranceLinePen, geometry);
        drawingContext.DrawGeometry(null, uiConnection.LinePen, geometry);
    }
}
