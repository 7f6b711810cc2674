/*
 * Code-behind for a numeric input that follows the application culture and exposes decimal places
 * and the up-down button layout as dependency properties. At construction it looks up an optional
 * ITextProvider, subscribes to its change event and applies the current culture at once; Unloaded
 * removes that subscription. Setting DecimalPlaces rewrites the Format string. A new style has its
 * error template setter copied onto the control itself.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using C1.WPF;
using Cyravex.ServiceLocation;
using Cyravex.Text;

namespace Cyravex.Windows.Extensions.ComponentOne.Controls.Inputs;

/// <summary>
/// Interaction logic for NumericBox.xaml
/// </summary>
public partial class NumericBox
{
    private readonly ITextProvider<string>? _textProvider;

    public NumericBox()
    {
        this.InitializeComponent();

        this.Unloaded += OnUnloaded;

        try
        {
            // Any exception while resolving or applying the provider is swallowed, so the box
            // keeps its default Language; a missing provider skips culture tracking entirely.
            _textProvider = ServiceLocator.Current.TryGetInstance<ITextProvider<string>>();
            if (_textProvider is null)
            {
                return;
            }

            _textProvider.TextChanged += OnCultureChanged;
            OnCultureChanged(_textProvider.CurrentCulture);
        }
        catch (Exception)
        {
            // do nothing
        }
    }

    /// <summary>
    /// The default of -1 never reaches the callback, so Format stays untouched until DecimalPlaces
    /// is first set.
    /// </summary>
    public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register(
        "DecimalPlaces", typeof(int), typeof(NumericBox), new PropertyMetadata(-1, OnDecimalPlacesPropertyChanged));

    public int DecimalPlaces
    {
        get => (int)this.GetValue(DecimalPlacesProperty);
        set => this.SetValue(DecimalPlacesProperty, value);
    }

    /// <summary>
    ///     DependencyProperty for the UpDownAreaDock property.
    /// </summary>
    public static readonly DependencyProperty UpDownAreaDockProperty = DependencyProperty.Register(
        "UpDownAreaDock",
        typeof(Dock),
        typeof(NumericBox),
        new FrameworkPropertyMetadata(Dock.Right, FrameworkPropertyMetadataOptions.AffectsMeasure));

    /// <summary>
    ///     Gets the position of the up down area.
    /// </summary>
    public Dock UpDownAreaDock
    {
        get => (Dock)this.GetValue(UpDownAreaDockProperty);
        set => this.SetValue(UpDownAreaDockProperty, value);
    }

    /// <summary>
    ///     DependencyProperty for the UpDownBoxWidth property.
    /// </summary>
    public static readonly DependencyProperty UpDownBoxWidthProperty = DependencyProperty.Register(
        "UpDownBoxWidth",
        typeof(double),
        typeof(NumericBox),
        new FrameworkPropertyMetadata(28d, FrameworkPropertyMetadataOptions.AffectsMeasure));

    /// <summary>
    ///     Gets or sets the width of the up down buttons.
    /// </summary>
    public double UpDownBoxWidth
    {
        get => (double)this.GetValue(UpDownBoxWidthProperty);
        set => this.SetValue(UpDownBoxWidthProperty, value);
    }

    private void OnCultureChanged(System.Globalization.CultureInfo newCultureInfo)
    {
        if (newCultureInfo is null)
        {
            return;
        }

        // Only the two-letter language name is kept, so a culture of en-GB sets the Language to en
        // and drops the region.
        this.Language = XmlLanguage.GetLanguage(newCultureInfo.TwoLetterISOLanguageName);
    }

    private static void OnDecimalPlacesPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
    {
        if (depObject is not NumericBox element)
        {
            return;
        }

        if (args.NewValue is null)
        {
            return;
        }

        // Parsing the ToString text accepts any value that prints as an integer; anything else
        // leaves Format unchanged.
        if (!int.TryParse(args.NewValue.ToString(), out var decimalPlaces))
        {
            return;
        }

        // Negative counts clamp to 0, and the format letter is reused from the current Format:
        // with Format F2 and DecimalPlaces 4 the result is F4, and with an empty Format and -3 it
        // is N0.
        decimalPlaces = decimalPlaces < 0 ? 0 : decimalPlaces;

        var character = !string.IsNullOrEmpty(element.Format) ? element.Format.Substring(0, 1) : "N";
        var format = $"{character}{decimalPlaces}";

        element.Format = format;
    }

    protected override void OnStyleChanged(Style oldStyle, Style newStyle)
    {
        base.OnStyleChanged(oldStyle, newStyle);

        if (newStyle is null)
        {
            return;
        }

        // Only Setter entries are searched; a found error template is applied as a local value on
        // the control, and without one the existing template stays.
        var errorTemplateSetter = newStyle.Setters.OfType<Setter>().ToList()
            .FirstOrDefault(setter => setter.Property == System.Windows.Controls.Validation.ErrorTemplateProperty);

        if (errorTemplateSetter != null)
        {
            System.Windows.Controls.Validation.SetErrorTemplate(this, (ControlTemplate)errorTemplateSetter.Value);
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (_textProvider is null)
        {
            return;
        }

        // Detaches from the provider's event so the provider no longer references this control.
        _textProvider.TextChanged -= OnCultureChanged;
    }
}
