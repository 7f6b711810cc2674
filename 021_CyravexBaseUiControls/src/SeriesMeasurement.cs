/*
 * One series' reading within a Measurement: the series, its y axis, the data point and its
 * DisplayDefinition, all fixed at construction.
 */
using System.ComponentModel;
using System.Windows;
using C1.WPF.C1Chart;

namespace Cyravex.Base.Ui.Controls;

public class SeriesMeasurement : INotifyPropertyChanged
{
    internal SeriesMeasurement(Series series, Axis yAxis, DataPoint point, DisplayDefinition displayDefinition)
    {
        Series = series;
        YAxis = yAxis;
        Point = point;
        DisplayDefinition = displayDefinition;
    }

    /// <summary>
    /// Handlers are dropped, since none of these values can change.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

    public DisplayDefinition DisplayDefinition { get; }
    public DataPoint Point { get; }

    public Series Series { get; }
    public Axis YAxis { get; }
}
