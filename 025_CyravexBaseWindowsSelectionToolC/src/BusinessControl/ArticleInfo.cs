/*
 * A lookless WPF control that exposes an article item, an optional count, a ShowSios flag, extra
 * content and the side where that content docks, all as dependency properties, so a theme template
 * can bind to them and styles or bindings can set them. The control draws nothing itself, so all
 * of its look comes from that template.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Windows.SelectionTool.Controls.BusinessControl;

public class ArticleInfo : Control
{
    /// <summary>
    /// Nullable with a null default, so the count can stay unset rather than read as zero.
    /// </summary>
    public static readonly DependencyProperty ArticleCountProperty = DependencyProperty.Register(nameof(ArticleCount),
        typeof(int?), typeof(ArticleInfo), new PropertyMetadata(null));

    /// <summary>
    /// The default is one BusinessItem created at registration, so every control without its own
    /// Article returns that same object.
    /// </summary>
    public static readonly DependencyProperty ArticleProperty = DependencyProperty.Register(nameof(Article),
        typeof(BusinessItem), typeof(ArticleInfo), new PropertyMetadata(new BusinessItem()));

    public static readonly DependencyProperty ShowSiosProperty = DependencyProperty.Register(nameof(ShowSios),
        typeof(bool), typeof(ArticleInfo), new PropertyMetadata(true));

    public static readonly DependencyProperty ExtensionContentProperty = DependencyProperty.Register(
        nameof(ExtensionContent), typeof(object), typeof(ArticleInfo), new PropertyMetadata(null));

    public static readonly DependencyProperty ExtensionsContentPlacementProperty = DependencyProperty.Register(
        nameof(ExtensionsContentPlacement), typeof(Dock), typeof(ArticleInfo), new PropertyMetadata(Dock.Bottom));

    static ArticleInfo()
    {
        // Points the default style key at this type, so WPF looks up a style keyed by ArticleInfo
        // instead of falling back to the Control style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ArticleInfo),
            new FrameworkPropertyMetadata(typeof(ArticleInfo)));
    }

    public BusinessItem Article
    {
        get => (BusinessItem)GetValue(ArticleProperty);
        set => SetValue(ArticleProperty, value);
    }

    public int? ArticleCount
    {
        get => (int?)GetValue(ArticleCountProperty);
        set => SetValue(ArticleCountProperty, value);
    }

    public bool ShowSios
    {
        get => (bool)GetValue(ShowSiosProperty);
        set => SetValue(ShowSiosProperty, value);
    }

    public object ExtensionContent
    {
        get => GetValue(ExtensionContentProperty);
        set => SetValue(ExtensionContentProperty, value);
    }
    
    public Dock ExtensionsContentPlacement
    {
        get => (Dock)GetValue(ExtensionsContentPlacementProperty);
        set => SetValue(ExtensionsContentPlacementProperty, value);
    }
}
