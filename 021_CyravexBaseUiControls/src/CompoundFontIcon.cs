using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Ui.Controls;

public class CompoundFontIcon : Control
{
    // Using a DependencyProperty as the backing store for IconSize.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty IconSizeProperty =
        DependencyProperty.Register(nameof(IconSize), typeof(double), typeof(CompoundFontIcon), new PropertyMetadata(32d));

    /// <summary>
    /// Each CompoundFontIcon is given its own list in its constructor, so icons added to Icons
    /// stay with that instance.
    /// </summary>
    public static readonly DependencyProperty IconsProperty =
        DependencyProperty.Register(nameof(Icons), typeof(List<FontIconResource>), typeof(CompoundFontIcon), new PropertyMetadata(new List<FontIconResource>()));

    static CompoundFontIcon()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(CompoundFontIcon), new FrameworkPropertyMetadata(typeof(CompoundFontIcon)));
    }

    public CompoundFontIcon()
    {
        SetCurrentValue(IconsProperty, new List<FontIconResource>());
    }

    public double IconSize
    {
        get => (double)GetValue(IconSizeProperty);
        set => SetValue(IconSizeProperty, value);
    }

    public List<FontIconResource> Icons
    {
        get => (List<FontIconResource>)GetValue(IconsProperty);
        set => SetValue(IconsProperty, value);
    }
}
