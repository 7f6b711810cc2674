/*
 * Holds one position on an x axis together with each series' reading at that position, all fixed
 * by the internal constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using C1.WPF.C1Chart;

namespace Cyravex.Base.Ui.Controls;

public class Measurement : INotifyPropertyChanged
{
    internal Measurement(Axis axis, double x, IEnumerable<SeriesMeasurement> measurements)
    {
        this.XAxis = axis;
        this.X = x;
        this.Series = new ObservableCollection<SeriesMeasurement>(measurements);
    }
        
    /// <summary>
    /// Handlers are ignored, since no property changes after construction.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        
    public Axis XAxis { get; }
    public double X { get; }
    public IEnumerable<SeriesMeasurement> Series { get; }
}
