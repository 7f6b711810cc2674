/*
 * Shared base for svg elements drawn with paint and stroke. Its InternalInitialize resolves fill,
 * stroke, line cap, line join, miter limit and stroke width, then hands on to the opacity read in
 * SvgObject. Brush values go through GetBrush, which turns 'none', url(#id) references to
 * registered gradients, and color strings into frozen brushes, inverting plain colors on request.
 * Derived types read their own geometry first and must override InternalCreateDependencyObject.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using Cyravex.Collections.Generic;

namespace Cyravex.Windows.Controls.Icons.SvgElements;

internal abstract class SvgShape<T>(XElement svgPart) : SvgObject<T>(svgPart)
    where T : DependencyObject
{
    /// <summary>
    /// Read from the attribute during construction, so the renderer can pick class styles and
    /// assign GlobalStyles before Initialize.
    /// </summary>
    public string? Class { get; } = svgPart.Attribute("class")?.Value;

    public Brush? Fill { get; private set; }

    public Brush? Stroke { get; private set; }

    public PenLineCap StrokeLineCap { get; private set; }

    public PenLineJoin StrokeLineJoin { get; private set; }

    public double StrokeMiterLimit { get; private set; }

    public double StrokeWidth { get; private set; }

    protected Brush? GetBrush(string key, Brush fallback)
    {
        var value = GetValue(key);

        try
        {
            if(string.IsNullOrEmpty(value))
            {
                return fallback;
            }

            // 'none' maps to the shared Brushes.Transparent instance, which the ellipse and
            // rectangle compare against by reference to drop stroke thickness.
            if ("none" == value)
            {
                return Brushes.Transparent;
            }

            var urlBrush = GetUrlBrush(value);

            if(urlBrush != null)
            {
                // Freezing makes the brush taken from GlobalBrushes immutable. Url brushes are
                // never color-inverted.
                urlBrush.Freeze();

                return urlBrush;
            }

            // BrushConverter accepts named colors and hex forms such as '#FF0000'. Any result
            // other than a SolidColorBrush is treated as an error and wrapped below.
            if (new BrushConverter().ConvertFrom(value) is not SolidColorBrush solidColorBrush)
            {
                throw new Exception("no valid value for SolidColorBrush");
            }

            // Inversion builds a new brush instead of changing the converted one.
            var returnValue = UseInvertColors ? new SolidColorBrush(Invert(solidColorBrush.Color)) : solidColorBrush;

            returnValue.Freeze();

            return returnValue;
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(Brush)}. Look at inner exception.", exception);
        }
    }


    protected PenLineCap GetPenLineCap(string key, PenLineCap fallback)
    {
        var value = GetValue(key);

        try
        {
            if(string.IsNullOrEmpty(value))
            {
                return fallback;
            }

            // The svg value 'butt' corresponds to WPF's Flat cap. Other values throw and are
            // wrapped by the catch.
            return value switch
            {
                "round" => PenLineCap.Round,
                "butt" => PenLineCap.Flat,
                "square" => PenLineCap.Square,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"{nameof(value)} is not specified. (value:{value})")
            };
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(PenLineCap)}. Look at inner exception.", exception);
        }
    }

    protected PenLineJoin GetPenLineJoin(string key, PenLineJoin fallback)
    {
        var value = GetValue(key);

        try
        {
            if(string.IsNullOrEmpty(value))
            {
                return fallback;
            }

            return value switch
            {
                "round" => PenLineJoin.Round,
                "miter" => PenLineJoin.Miter,
                "bevel" => PenLineJoin.Bevel,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"{nameof(value)} is not specified. (value:{value})")
            };
        }
        catch (Exception exception)
        {
            throw new SvgIconException($"Could not convert value '{value}' to {nameof(PenLineJoin)}. Look at inner exception.", exception);
        }
    }

    private Brush? GetUrlBrush(string value)
    {
        // Exactly one url(#...) match is needed: 'url(#grad1)' gives the key 'grad1'. No match, or
        // several, returns null, and the value is then parsed as a color.
        var collectionValues = Regex.Matches(value, "url\\(#(.*?)\\)");

        if (1 != collectionValues.Count)
        {
            return null;
        }

        var key = collectionValues[0].Groups[1].Value;

        return GlobalBrushes.GetKeyValue(key);
    }

    protected override T InternalCreateDependencyObject()
    {
        throw new SvgIconException($"The base class cannot return a {nameof(DependencyObject)}. Overwrite method 'InternalCreateDependencyObject' in the derived class.");
    }

    protected override void InternalInitialize()
    {
        // Fallbacks apply when the attribute, inline style and class style all lack the key: black
        // fill, transparent stroke, flat caps, miter joins, miter limit 10 and width 1.
        Fill = GetBrush("fill", Brushes.Black);
        Stroke = GetBrush("stroke", Brushes.Transparent);
        StrokeLineCap = GetPenLineCap("stroke-linecap", PenLineCap.Flat);
        StrokeLineJoin = GetPenLineJoin("stroke-linejoin", PenLineJoin.Miter);
        StrokeMiterLimit = GetDouble("stroke-miterlimit", 10);
        StrokeWidth = GetDouble("stroke-width", 1);

        base.InternalInitialize();
    }

    private Color Invert(Color color)
    {
        // Inverts in scRGB space and keeps alpha, so ScR 0.2 becomes 0.8, white turns black and
        // black turns white.
        return new Color
        {
            ScR = 1f - color.ScR,
            ScG = 1f - color.ScG,
            ScB = 1f - color.ScB,
            ScA = color.ScA
        };
    }
}
