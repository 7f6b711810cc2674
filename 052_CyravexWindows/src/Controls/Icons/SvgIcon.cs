/*
 * Displays an icon inside a uniformly stretching Viewbox, which is the control's only visual
 * child. Any change of source, size or color inversion rebuilds the Viewbox content: CreateIcon
 * turns the source into an element, and SvgIconRenderer converts SVG markup into a Canvas of WPF
 * shapes, after first collecting styles and linear gradients from the whole document. Measuring
 * uses the fixed square given by IconSize, except for Original and Custom, which follow the
 * available space.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace Cyravex.Windows.Controls.Icons;

/// <summary>
/// Shows an icon at one of the <see cref="IconSizes"/>. The IconSource is an image source, an element, or SVG
/// markup (an XElement/XDocument, the markup text, or the path or URI of an .svg file), which is drawn through
/// the <see cref="SvgIconRenderer"/>; the picture is scaled to the size.
/// </summary>
public class SvgIcon : Control
{
    public static readonly DependencyProperty IconSourceProperty = DependencyProperty.Register(
        nameof(IconSource), typeof(object), typeof(SvgIcon), new PropertyMetadata(null, OnIconChanged));

    public static readonly DependencyProperty IconSizeProperty = DependencyProperty.Register(
        nameof(IconSize), typeof(IconSizes), typeof(SvgIcon), new PropertyMetadata(IconSizes.Mini16, OnIconChanged));

    public static readonly DependencyProperty UseInvertColorsProperty = DependencyProperty.Register(
        nameof(UseInvertColors), typeof(bool), typeof(SvgIcon), new PropertyMetadata(false, OnIconChanged));

    /// <summary>
    /// Uniform stretch keeps the picture's aspect ratio while it is scaled to the icon size.
    /// </summary>
    private readonly Viewbox _viewbox = new() { Stretch = Stretch.Uniform };

    public SvgIcon()
    {
        // Registered as both a visual and a logical child, so that it renders and also takes part
        // in resource lookup and property inheritance.
        AddVisualChild(_viewbox);
        AddLogicalChild(_viewbox);
    }

    public object IconSource
    {
        get => GetValue(IconSourceProperty);
        set => SetValue(IconSourceProperty, value);
    }

    public IconSizes IconSize
    {
        get => (IconSizes)GetValue(IconSizeProperty);
        set => SetValue(IconSizeProperty, value);
    }

    public bool UseInvertColors
    {
        get => (bool)GetValue(UseInvertColorsProperty);
        set => SetValue(UseInvertColorsProperty, value);
    }

    protected override int VisualChildrenCount => 1;

    protected override Visual GetVisualChild(int index) => _viewbox;

    protected override Size MeasureOverride(Size constraint)
    {
        // The enum's numeric value serves as the side length: a member whose value is 24 gives a
        // 24 by 24 measuring box.
        var size = IconSize is IconSizes.Original or IconSizes.Custom ? constraint : new Size((int)IconSize, (int)IconSize);
        _viewbox.Measure(size);
        // Original and Custom report what the Viewbox asks for within the constraint. Every other
        // size reports the fixed square, even when the content is smaller.
        return IconSize is IconSizes.Original or IconSizes.Custom ? _viewbox.DesiredSize : size;
    }

    protected override Size ArrangeOverride(Size arrangeBounds)
    {
        _viewbox.Arrange(new Rect(arrangeBounds));
        return arrangeBounds;
    }

    private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var icon = (SvgIcon)d;
        // The child is rebuilt on every change, including a change of UseInvertColors alone,
        // because Render hands that flag to the renderer when the shapes are created.
        icon._viewbox.Child = icon.CreateIcon(icon.IconSource);
        icon.InvalidateMeasure();
    }

    private UIElement CreateIcon(object source)
    {
        // The order of the cases matters. A string that starts with '<' after leading white space
        // is parsed as markup. Otherwise a string naming an existing file is loaded from that
        // file. Any other string is looked up as a resource key, and the resource value goes
        // through CreateIcon again; an unknown key gives no icon.
        switch (source)
        {
            case null:
                return null;
            case ImageSource imageSource:
                return new System.Windows.Controls.Image { Source = imageSource };
            case UIElement element:
                // The element is used as it is. WPF gives an element only one visual parent, so
                // one element can back only one icon at a time.
                return element;
            case XDocument document:
                return Render(document.Root);
            case XElement element:
                return Render(element);
            case Uri uri:
                // Absolute URIs are loaded by their full form, and relative ones by the text they
                // were written with.
                return Render(XDocument.Load(uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString).Root);
            case string text when text.TrimStart().StartsWith("<", StringComparison.Ordinal):
                return Render(XDocument.Parse(text).Root);
            case string path when File.Exists(path):
                return Render(XDocument.Load(path).Root);
            case string resourceKey:
                return TryFindResource(resourceKey) is { } resource ? CreateIcon(resource) : null;
            default:
                // Types not listed, such as numbers, throw SvgIconException instead of showing
                // nothing.
                throw new SvgIconException($"Unknown icon source ({source.GetType().Name}).");
        }
    }

    /// <summary>
    /// Draws an 'svg' element: styles and gradients are loaded first, then the shapes are placed on the canvas in
    /// document order ('g' and 'defs' are read through).
    /// </summary>
    private Canvas Render(XElement svg)
    {
        var renderer = new SvgIconRenderer { UseInvertColors = UseInvertColors };
        // Descendants walks the whole tree, so style and gradient definitions at any depth, even
        // ones written after the shapes, are loaded before any shape is built.
        foreach (var element in svg.Descendants())
        {
            switch (element.Name.LocalName)
            {
                case SvgConstants.Elements.Style:
                    renderer.LoadStyles(element);
                    break;
                case SvgConstants.Elements.LinearGradient:
                    renderer.LoadLinearGradient(element);
                    break;
            }
        }

        var canvas = renderer.AsCanvas(svg);
        AddShapes(renderer, svg, canvas);
        return canvas;
    }

    private static void AddShapes(SvgIconRenderer renderer, XElement parent, Canvas canvas)
    {
        // Only direct children are read here. A 'g' group is flattened into the same canvas by
        // recursion, while elements that are neither a known shape nor 'g' are skipped together
        // with everything inside them.
        foreach (var element in parent.Elements())
        {
            UIElement shape = element.Name.LocalName switch
            {
                SvgConstants.Elements.Path => renderer.AsPath(element),
                SvgConstants.Elements.Circle => renderer.AsCircle(element),
                SvgConstants.Elements.Rect => renderer.AsRect(element),
                SvgConstants.Elements.Polygon => renderer.AsPolygon(element),
                SvgConstants.Elements.Image => renderer.AsImage(element),
                _ => null
            };

            if (shape != null)
            {
                canvas.Children.Add(shape);
            }
            else if (element.Name.LocalName == SvgConstants.Elements.G)
            {
                AddShapes(renderer, element, canvas);
            }
        }
    }
}
