/*
 * Base for every svg-to-WPF converter. It holds the source XML element, resolves attribute and
 * style values, and requires two steps: Initialize reads values into properties, then
 * CreateDependencyObject builds the WPF object. Derived InternalInitialize overrides read their
 * own values and then call the base, which reads opacity and sets the initialized flag last.
 * GlobalStyles, GlobalBrushes and UseInvertColors must be set before Initialize, because the reads
 * happen there.
 */
using System.Xml.Linq;
using System.Windows.Media;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

public abstract class SvgObject<T>
    where T : DependencyObject
{
    protected readonly XElement SvgPart;

    protected SvgObject(XElement svgPart)
    {
        SvgPart = svgPart;

        // Runs before LocalStyles is assigned, so only the style attribute itself can be found
        // here.
        var styles = GetValue("style");

        var svgStyle = new SvgStyle();

        LocalStyles = svgStyle.GetStyles(styles);
    }

    private bool _isInitialize;

    public Dictionary<string, string> LocalStyles { get; }

    public Dictionary<string, Brush> GlobalBrushes { get; set; } = new Dictionary<string, Brush>();

    public Dictionary<string, string> GlobalStyles { get; set; } = new Dictionary<string, string>();

    public double Opacity { get; private set; }

    public bool UseInvertColors { get; set; }

    public T CreateDependencyObject()
    {
        if (false == _isInitialize)
        {
            throw new SvgIconException($"The svg object '{GetType()}' was not initialized. First use method '{nameof(Initialize)}'.");
        }

        return InternalCreateDependencyObject();
    }

    protected abstract T InternalCreateDependencyObject();

    protected double GetDouble(string key, double fallback)
    {
        var value = GetValue(key);

        try
        {
            if (string.IsNullOrEmpty(value))
            {
                return fallback;
            }

            // Strips 'px' units, so '12.5px' becomes 12.5. The invariant culture makes '.' the
            // decimal separator whatever the system locale.
            value = value.Replace("px", string.Empty);

            return Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(Double)}. Look at inner exception.", exception);
        }
    }

    protected string GetValue(string key)
    {
        // Lookup order: a non-empty attribute wins over the inline style, which wins over class
        // styles. The result is trimmed, and it is empty when no source has the key.
        var value = SvgPart.Attribute(key)?.Value;

        if(false == string.IsNullOrEmpty(value))
        {
            return value.Trim();
        }
        if(LocalStyles != null && LocalStyles.ContainsKey(key))
        {
            return LocalStyles[key].Trim();
        }
        if (GlobalStyles != null && GlobalStyles.ContainsKey(key))
        {
            return GlobalStyles[key].Trim();
        }

        return string.Empty;
    }

    public void Initialize()
    {
        InternalInitialize();
    }

    protected virtual void InternalInitialize()
    {
        Opacity = GetDouble("opacity", 1);

        // Set only here, so an override that skips the base call leaves CreateDependencyObject
        // throwing.
        _isInitialize = true;
    }
}
