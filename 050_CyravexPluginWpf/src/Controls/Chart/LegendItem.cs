// Written from its caller (LegendItemTemplateSelector, as 021's chart has it): the content of a legend entry whose
// template binds to the series' label.
using System.Windows;

namespace Cyravex.Plugin.Wpf.Controls.Chart;

public class LegendItem : DependencyObject
{
    public static readonly DependencyProperty SeriesIdProperty =
        DependencyProperty.Register(nameof(SeriesId), typeof(string), typeof(LegendItem), new PropertyMetadata(default(string)));

    public string SeriesId
    {
        get => (string)GetValue(SeriesIdProperty);
        set => SetValue(SeriesIdProperty, value);
    }
}
