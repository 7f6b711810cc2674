/*
 * Declares a templated control that only holds values for its theme style to use. These are an add
 * command and a delete command, each with its own parameter, plus left and right line flags. No
 * code here runs either command; whatever the template binds to them decides when they execute.
 * All values default to null or false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;

public class SafetyLayoutPlaceholder : Control
{
    /// <summary>
    /// Makes WPF apply the style keyed by this type from the theme resources. Without a style for
    /// this type the control has no template and renders nothing.
    /// </summary>
    static SafetyLayoutPlaceholder()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SafetyLayoutPlaceholder),
            new FrameworkPropertyMetadata(typeof(SafetyLayoutPlaceholder)));
    }

    public static readonly DependencyProperty AddCommandProperty =
        DependencyProperty.Register(nameof(AddCommand), typeof(ICommand), typeof(SafetyLayoutPlaceholder),
            new PropertyMetadata(null));

    /// <summary>
    /// Kept separate from the commands so the add and delete actions can carry different
    /// parameters. Both default to null.
    /// </summary>
    public static readonly DependencyProperty AddCommandParameterProperty =
        DependencyProperty.Register(nameof(AddCommandParameter), typeof(object), typeof(SafetyLayoutPlaceholder),
            new PropertyMetadata(null));

    public static readonly DependencyProperty DeleteCommandProperty =
        DependencyProperty.Register(nameof(DeleteCommand), typeof(ICommand), typeof(SafetyLayoutPlaceholder),
            new PropertyMetadata(null));

    public static readonly DependencyProperty DeleteCommandParameterProperty =
        DependencyProperty.Register(nameof(DeleteCommandParameter), typeof(object), typeof(SafetyLayoutPlaceholder),
            new PropertyMetadata(null));

    /// <summary>
    /// Both line flags start false, so until they are set the template sees no line requested.
    /// </summary>
    public static readonly DependencyProperty ShowLeftLineProperty =
        DependencyProperty.Register(nameof(ShowLeftLine), typeof(bool), typeof(SafetyLayoutPlaceholder),
            new PropertyMetadata(false));

    public static readonly DependencyProperty ShowRightLineProperty =
        DependencyProperty.Register(nameof(ShowRightLine), typeof(bool), typeof(SafetyLayoutPlaceholder),
            new PropertyMetadata(false));

    public ICommand AddCommand
    {
        get => (ICommand)GetValue(AddCommandProperty);
        set => SetValue(AddCommandProperty, value);
    }

    public object AddCommandParameter
    {
        get => GetValue(AddCommandParameterProperty);
        set => SetValue(AddCommandParameterProperty, value);
    }

    public ICommand DeleteCommand
    {
        get => (ICommand)GetValue(DeleteCommandProperty);
        set => SetValue(DeleteCommandProperty, value);
    }

    public object DeleteCommandParameter
    {
        get => GetValue(DeleteCommandParameterProperty);
        set => SetValue(DeleteCommandParameterProperty, value);
    }

    public bool ShowLeftLine
    {
        get => (bool)GetValue(ShowLeftLineProperty);
        set => SetValue(ShowLeftLineProperty, value);
    }

    public bool ShowRightLine
    {
        get => (bool)GetValue(ShowRightLineProperty);
        set => SetValue(ShowRightLineProperty, value);
    }
}
