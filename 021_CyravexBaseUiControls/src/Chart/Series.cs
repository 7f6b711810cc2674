using System;
using System.Windows;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// A series of a chart: its id (the legend label), the kind of display (the key of a
/// <see cref="DisplayDefinition"/>), the Y axis it belongs to and whether it is shown. A change of any of its
/// properties raises Changed, so the chart showing it redraws.
/// </summary>
public abstract class Series : DependencyObject
{
    public static readonly DependencyProperty IdProperty = DependencyProperty.Register(
        nameof(Id), typeof(string), typeof(Series), new PropertyMetadata(default(string), OnChanged));

    public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
        nameof(Kind), typeof(string), typeof(Series), new PropertyMetadata(default(string), OnChanged));

    public static readonly DependencyProperty AssociatedAxisProperty = DependencyProperty.Register(
        nameof(AssociatedAxis), typeof(string), typeof(Series), new PropertyMetadata(default(string), OnChanged));

    public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register(
        nameof(IsVisible), typeof(bool), typeof(Series), new PropertyMetadata(true, OnChanged));

    public event EventHandler Changed;

    public string Id
    {
        get => (string)GetValue(IdProperty);
        set => SetValue(IdProperty, value);
    }

    public string Kind
    {
        get => (string)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }

    /// <summary>
    /// gets or sets the name of the Y axis the series is drawn against
    /// </summary>
    public string AssociatedAxis
    {
        get => (string)GetValue(AssociatedAxisProperty);
        set => SetValue(AssociatedAxisProperty, value);
    }

    public bool IsVisible
    {
        get => (bool)GetValue(IsVisibleProperty);
        set => SetValue(IsVisibleProperty, value);
    }

    protected static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var series = (Series)d;
        series.Changed?.Invoke(series, EventArgs.Empty);
    }
}
