using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyravex.Windows.Controls.Icons;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// Shows an <see cref="IconResource"/> at one of the <see cref="IconSize"/>s: a bitmap as an image, SVG through
/// the SvgIcon of Cyravex.Windows, font icons as the glyph found under their resource key.
/// </summary>
public class IconPresenter : ContentControl
{
    public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
        nameof(Icon), typeof(IconResource), typeof(IconPresenter), new PropertyMetadata(null, OnIconChanged));

    public static readonly DependencyProperty SizeProperty = DependencyProperty.Register(
        nameof(Size), typeof(IconSize), typeof(IconPresenter), new PropertyMetadata(IconSize.Small, OnIconChanged));

    public IconResource Icon
    {
        get => (IconResource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public IconSize Size
    {
        get => (IconSize)GetValue(SizeProperty);
        set => SetValue(SizeProperty, value);
    }

    /// <summary>
    /// gets the edge length in pixels of an icon size
    /// </summary>
    public static double GetPixels(IconSize size) => size switch
    {
        IconSize.Micro => 12,
        IconSize.Small => 16,
        IconSize.Medium => 24,
        IconSize.Large => 32,
        _ => 48
    };

    private static void OnIconChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var presenter = (IconPresenter)d;
        var pixels = GetPixels(presenter.Size);
        presenter.Content = presenter.Icon switch
        {
            BitmapIconResource bitmap => new System.Windows.Controls.Image { Source = bitmap.BitmapIconSource, Width = pixels, Height = pixels, Stretch = Stretch.Uniform },
            SvgIconResource svg => new SvgIcon { IconSource = svg.SvgIconSource ?? svg.UriSource, IconSize = IconSizes.Custom, Width = pixels, Height = pixels },
            FontIconResource font => new ContentControl { Content = presenter.TryFindResource(font.ResourceKey ?? string.Empty), Foreground = font.Foreground ?? presenter.Foreground, Width = pixels, Height = pixels },
            _ => null
        };
    }
}
