/*
 * Turns attribute strings read from XAML into WPF values: text alignment, doubles, stretch modes,
 * brushes, point collections, geometries and line caps. The converters differ on bad input.
 * Alignment throws, stretch and line cap fall back to defaults, and the remaining converters
 * return 0 or null when given null. The nested structs hold the lower-case keywords that alignment
 * text is matched against.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Cyravex.Base.Windows.SelectionTool.Controls.Xaml;

internal static class XamlRendererConverters
{
    public static TextAlignment ConvertTextAlignment(string alignment)
    {
        // Lower-casing makes this match case-insensitive, so "Center" becomes "center" and maps to
        // TextAlignment.Center. A null argument throws a NullReferenceException here.
        var alignValue = alignment.ToLower();

        TextAlignment tmpAlignment;

        switch (alignValue)
        {
            case HorizontalAlignment.Left:
                tmpAlignment = TextAlignment.Left;
                break;
            case HorizontalAlignment.Right:
                tmpAlignment = TextAlignment.Right;
                break;
            case HorizontalAlignment.Justify:
                tmpAlignment = TextAlignment.Justify;
                break;
            case HorizontalAlignment.Center:
                tmpAlignment = TextAlignment.Center;
                break;
            default:
                // Any other word, including an empty string, raises an ArgumentException instead
                // of falling back to a default.
                throw new ArgumentException("no correct alignment");
        }

        return tmpAlignment;
    }

    public static double ConvertStringInDouble(string value)
    {
        if (value == null)
            return 0;

        // InvariantCulture makes the dot the decimal separator on every machine, so "1.5" gives
        // 1.5. Empty or non-numeric text throws a FormatException.
        return Convert.ToDouble(value, CultureInfo.InvariantCulture);
    }

    public static Stretch ConvertStringInStretch(string stretchValue)
    {
        if (string.IsNullOrEmpty(stretchValue))
            return Stretch.Uniform;

        // Unlike ConvertTextAlignment, this match is case-sensitive, so "fill" falls through to
        // the default Uniform.
        switch (stretchValue)
        {
            case "Fill":
                return Stretch.Fill;
            case "Uniform":
                return Stretch.Uniform;
            case "UniformToFill":
                return Stretch.UniformToFill;
            case "None":
                return Stretch.None;
            default:
                return Stretch.Uniform;
        }
    }

    public static Brush ConvertStringInBrush(string value)
    {
        if (value == null)
            return null;

        // BrushConverter accepts colour names and hex forms such as "#FF0000", and it throws on
        // text it cannot parse.
        return (Brush)new BrushConverter().ConvertFrom(value);
    }

    public static PointCollection ConvertStringToPointCollection(string value)
    {
        if (value == null)
            return null;

        var pointCollectionConverter = new PointCollectionConverter();
        // The as-cast gives null instead of an InvalidCastException if the converter returns
        // another type.
        return pointCollectionConverter.ConvertFromString(value) as PointCollection;
    }

    public static Geometry ConvertStringToGeometry(string value)
    {
        if (value == null)
            return null;

        var geometryConverter = new GeometryConverter();
        // Path markup such as "M 0,0 L 10,10" becomes a Geometry. Invalid markup makes the
        // converter throw.
        return geometryConverter.ConvertFromString(value) as Geometry;
    }

    public static PenLineCap ConvertEndLineCap(string strokeEndLineCap)
    {
        // The match is case-sensitive. Null or unknown names fall through to Round, just as
        // "Round" itself does.
        switch (strokeEndLineCap)
        {
            case "Round":
                return PenLineCap.Round;
            case "Flat":
                return PenLineCap.Flat;
            case "Square":
                return PenLineCap.Square;
            case "Triangle":
                return PenLineCap.Triangle;
        }

        return PenLineCap.Round;
    }

    /// <summary>
    /// ConvertTextAlignment compares lower-cased input against these constants, so they must stay
    /// lower case.
    /// </summary>
    public struct HorizontalAlignment
    {
        internal const string Left = "left";
        internal const string Right = "right";
        internal const string Center = "center";
        internal const string Justify = "justify";
    }

    /// <summary>
    /// These keywords are lower case, in the same form as HorizontalAlignment.
    /// </summary>
    public struct VerticalAlignment
    {
        internal const string Top = "top";
        internal const string Bottom = "bottom";
        internal const string Center = "center";
        internal const string Stretch = "stretch";
    }
}
