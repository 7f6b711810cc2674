/*
 * Represents a drawn connection between two endpoints as a lightweight element that holds its id,
 * endpoints, routed polyline points and rendering pens. It does not draw itself: rendering is
 * delegated to the enclosing UIConnectionCanvas, which needs the polyline segments of every
 * connection to cut gaps where lines cross. Changing the points or any pen, selection or
 * predefined flag invalidates the visual so the canvas redraws it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Desktop.Common.UI.Extensions;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Desktop.DQ.UI.WiringEditor.Connections;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.UI.WiringEditor.Controls;

public sealed class UIConnection : FrameworkElement
{
    public static readonly DependencyProperty LinePenProperty;
    public static readonly DependencyProperty ToleranceLinePenProperty;
    public static readonly DependencyProperty IsSelectedProperty;
    public static readonly DependencyProperty SpeedProperty;
    public static readonly DependencyProperty IsPredefinedProperty;

    /// <summary>
    /// Starts as an empty array, so GetPolylineSegments yields nothing before points are assigned.
    /// </summary>
    private IList<Point> _polylinePoints;
    public string Id { get; }

    public Speed Speed
    {
        get => (Speed) GetValue(SpeedProperty);
        set => SetValue(SpeedProperty, value);
    }
    public UIEndpoint SourceEndpoint { get; }
    public UIEndpoint TargetEndpoint { get; }
    public Pen LinePen
    {
        get => (Pen) GetValue(LinePenProperty);
        set => SetValue(LinePenProperty, value);
    }
    public Pen ToleranceLinePen
    {
        get => (Pen) GetValue(ToleranceLinePenProperty);
        set => SetValue(ToleranceLinePenProperty, value);
    }
    public bool IsSelected
    {
        get => (bool) GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }
    public bool IsPredefined
    {
        get => (bool) GetValue(IsPredefinedProperty);
        set => SetValue(IsPredefinedProperty, value);
    }
    public IList<Point> PolylinePoints
    {
        get => _polylinePoints;
        set
        {
            _polylinePoints = value;
            // The points are a plain field rather than a dependency property, so the redraw must
            // be requested explicitly here; changing the list in place does not trigger it.
            InvalidateVisual();
        }
    }

    static UIConnection()
    {
        LinePenProperty          = DependencyProperty.Register(nameof(LinePen), typeof(Pen), typeof(UIConnection), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        ToleranceLinePenProperty = DependencyProperty.Register(nameof(ToleranceLinePen), typeof(Pen), typeof(UIConnection), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        IsSelectedProperty       = DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(UIConnection), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        // Speed has no AffectsRender option, so changing it alone does not request a redraw.
        SpeedProperty            = DependencyProperty.Register(nameof(Speed), typeof(Speed), typeof(UIConnection), new PropertyMetadata(Speed.None));
        IsPredefinedProperty     = DependencyProperty.Register(nameof(IsPredefined), typeof(bool), typeof(UIConnection), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        DefaultStyleKeyProperty.OverrideMetadata(typeof(UIConnection), new FrameworkPropertyMetadata(typeof(UIConnection)));
    }

    public UIConnection(string id, UIEndpoint sourceEndpoint, UIEndpoint targetEndpoint, bool isPredefined)
    {
        Id = id;
        SourceEndpoint = sourceEndpoint;
        TargetEndpoint = targetEndpoint;
        IsPredefined = isPredefined;

        _polylinePoints = Array.Empty<Point>();
    }

    public IEnumerable<(Point P1, Point P2)> GetPolylineSegments()
    {
        // Pairs consecutive points: [A, B, C] yields (A, B) and (B, C), and zero or one point
        // yields no segments.
        for (var i = 1; i < PolylinePoints.Count; i++)
        {
            yield return (PolylinePoints[i - 1], PolylinePoints[i]);
        }
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        // Requires a UIConnectionCanvas ancestor, which combines this connection with the other
        // connections' cutter geometries before drawing.
        this.FindVisualParent<UIConnectionCanvas>()!.RenderUIConnection(drawingContext, this);
    }
}
