/*
 * A Series whose data is a sequence of DataPoint values, with the Closed and IsLargeData flags
 * kept as dependency properties so they can be bound or styled.
 */
using System.Collections.Generic;
using System.Windows;

namespace Cyravex.Base.Ui.Controls;

public class PointSeries : Series
{
    /// <summary>
    /// OnChanged runs only when a new Points value is assigned; adding to an existing collection
    /// does not raise it, and the two flags register no change callback.
    /// </summary>
    public static readonly DependencyProperty PointsProperty = DependencyProperty.Register(
        nameof(Points), typeof(IEnumerable<DataPoint>), typeof(PointSeries),
        new PropertyMetadata(default(IEnumerable<DataPoint>), OnChanged));

    public static readonly DependencyProperty ClosedProperty = DependencyProperty.Register(
        nameof(Closed), typeof(bool), typeof(PointSeries),
        new PropertyMetadata(default(bool)));

    public static readonly DependencyProperty IsLargeDataProperty = DependencyProperty.Register(
        nameof(IsLargeData), typeof(bool), typeof(PointSeries),
        new PropertyMetadata(false));
        
    public bool Closed
    {
        get => (bool) GetValue(ClosedProperty);
        set => SetValue(ClosedProperty, value);
    }
        
    public bool IsLargeData
    {
        get => (bool) GetValue(IsLargeDataProperty);
        set => SetValue(IsLargeDataProperty, value);
    }

    public IEnumerable<DataPoint> Points
    {
        get => (IEnumerable<DataPoint>) GetValue(PointsProperty);
        set => SetValue(PointsProperty, value);
    }
}
