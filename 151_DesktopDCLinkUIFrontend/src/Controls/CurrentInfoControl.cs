/*
 * Turns two nullable current values into display strings. Each numeric dependency property has a
 * change callback that formats the new value in amperes through DataHelper, appends " A", and
 * writes the result into its paired text property for the UI to bind to. The text properties are
 * otherwise independent. A text value set directly is overwritten the next time its numeric
 * partner changes.
 */
using System.Windows;
using System.Windows.Controls;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.DCLink.ApplicationServices.Helpers;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class CurrentInfoControl : Control
{
    /// <summary>
    /// Registered under a string literal, so renaming the CLR property means changing this name
    /// too. The callback runs only when the effective value changes.
    /// </summary>
    public static readonly DependencyProperty DCLinkCurrentProperty =
        DependencyProperty.Register("DCLinkCurrent", typeof(double?), typeof(CurrentInfoControl),
            new PropertyMetadata(null, OnDCLinkCurrentChanged));

    public static readonly DependencyProperty DCLinkCurrentTextProperty =
        DependencyProperty.Register("DCLinkCurrentText", typeof(string), typeof(CurrentInfoControl),
            new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty AccumulatedDCLinkCurrentProperty =
        DependencyProperty.Register("AccumulatedDCLinkCurrent", typeof(double?), typeof(CurrentInfoControl),
            new PropertyMetadata(null, OnAccumulatedDCLinkCurrentChanged));

    public static readonly DependencyProperty AccumulatedDCLinkCurrentTextProperty =
        DependencyProperty.Register("AccumulatedDCLinkCurrentText", typeof(string), typeof(CurrentInfoControl),
            new PropertyMetadata(string.Empty));

    public double? DCLinkCurrent
    {
        get { return (double?)GetValue(DCLinkCurrentProperty); }
        set { SetValue(DCLinkCurrentProperty, value); }
    }

    public string DCLinkCurrentText
    {
        get { return (string)GetValue(DCLinkCurrentTextProperty); }
        set { SetValue(DCLinkCurrentTextProperty, value); }
    }

    public double? AccumulatedDCLinkCurrent
    {
        get { return (double?)GetValue(AccumulatedDCLinkCurrentProperty); }
        set { SetValue(AccumulatedDCLinkCurrentProperty, value); }
    }

    public string AccumulatedDCLinkCurrentText
    {
        get { return (string)GetValue(AccumulatedDCLinkCurrentTextProperty); }
        set { SetValue(AccumulatedDCLinkCurrentTextProperty, value); }
    }

    /// <summary>
    /// Reads the value back from the object instead of from e. Inside the callback both hold the
    /// same new value. Ampere is passed as both the source and the target unit.
    /// </summary>
    private static void OnDCLinkCurrentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var current = DataHelper.FormatDoubleValue((double?)d.GetValue(DCLinkCurrentProperty), UnitId.Ampere,
                          UnitId.Ampere) +
                      " A";
        d.SetValue(DCLinkCurrentTextProperty, current);
    }

    private static void OnAccumulatedDCLinkCurrentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var accumulated =
            DataHelper.FormatDoubleValue((double?)d.GetValue(AccumulatedDCLinkCurrentProperty), UnitId.Ampere,
                UnitId.Ampere) + " A";
        d.SetValue(AccumulatedDCLinkCurrentTextProperty, accumulated);
    }
}
