/*
 * Declares a templated control for a block that holds two item lists, top and bottom. It also
 * holds add commands for each side with their own parameters, a delete command, an error flag,
 * line flags and a selection flag. The lists have no change callbacks, so unlike SafetyLayout
 * nothing here copies them into controls; they are only held for the template. Becoming selected
 * is the one behaviour in code: it calls BringIntoView so that an enclosing scroll viewer brings
 * the control on screen.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;

public class SafetyLayoutSplit : Control
{
    /// <summary>
    /// Makes WPF use the style keyed by this type from the theme resources, which provides the
    /// template.
    /// </summary>
    static SafetyLayoutSplit()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SafetyLayoutSplit),
            new FrameworkPropertyMetadata(typeof(SafetyLayoutSplit)));
    }

    public static readonly DependencyProperty AddBottomCommandProperty =
        DependencyProperty.Register(nameof(AddBottomCommand), typeof(ICommand), typeof(SafetyLayoutSplit),
            new PropertyMetadata(null));

    public static readonly DependencyProperty AddBottomCommandParameterProperty =
        DependencyProperty.Register(nameof(AddBottomCommandParameter), typeof(object), typeof(SafetyLayoutSplit),
            new PropertyMetadata(null));

    public static readonly DependencyProperty AddTopCommandProperty =
        DependencyProperty.Register(nameof(AddTopCommand), typeof(ICommand), typeof(SafetyLayoutSplit),
            new PropertyMetadata(null));

    public static readonly DependencyProperty AddTopCommandParameterProperty =
        DependencyProperty.Register(nameof(AddTopCommandParameter), typeof(object), typeof(SafetyLayoutSplit),
            new PropertyMetadata(null));

    /// <summary>
    /// Unlike the add commands, the delete command has no parameter property here.
    /// </summary>
    public static readonly DependencyProperty DeleteCommandProperty =
        DependencyProperty.Register(nameof(DeleteCommand), typeof(ICommand), typeof(SafetyLayoutSplit),
            new PropertyMetadata(null));

    public static readonly DependencyProperty HasErrorProperty =
        DependencyProperty.Register(nameof(HasError), typeof(bool), typeof(SafetyLayoutSplit),
            new PropertyMetadata(false));

    /// <summary>
    /// The callback fires only when the value actually changes, so setting true again while already
    /// selected does not scroll again.
    /// </summary>
    public static readonly DependencyProperty IsSelectedProperty =
        DependencyProperty.Register(nameof(IsSelected), typeof(bool), typeof(SafetyLayoutSplit),
            new PropertyMetadata(false, OnSelectedChanged));

    public static readonly DependencyProperty ShowLeftLineProperty =
        DependencyProperty.Register(nameof(ShowLeftLine), typeof(bool), typeof(SafetyLayoutSplit),
            new PropertyMetadata(false));

    public static readonly DependencyProperty ShowRightLineProperty =
        DependencyProperty.Register(nameof(ShowRightLine), typeof(bool), typeof(SafetyLayoutSplit),
            new PropertyMetadata(false));

    /// <summary>
    /// The default is a single empty collection created at registration and read by every instance
    /// that has not set its own list. Adding to that default list would change it for all of those
    /// instances at once.
    /// </summary>
    public static readonly DependencyProperty TopItemsSourceProperty
        = DependencyProperty.Register(nameof(TopItemsSource), typeof(IList), typeof(SafetyLayoutSplit),
            new FrameworkPropertyMetadata(new ObservableCollection<IList>()));

    public static readonly DependencyProperty BottomItemsSourceProperty
        = DependencyProperty.Register(nameof(BottomItemsSource), typeof(IList), typeof(SafetyLayoutSplit),
            new FrameworkPropertyMetadata(new ObservableCollection<IList>()));

    public ICommand AddBottomCommand
    {
        get => (ICommand)GetValue(AddBottomCommandProperty);
        set => SetValue(AddBottomCommandProperty, value);
    }

    public object AddBottomCommandParameter
    {
        get => GetValue(AddBottomCommandParameterProperty);
        set => SetValue(AddBottomCommandParameterProperty, value);
    }

    public ICommand AddTopCommand
    {
        get => (ICommand)GetValue(AddTopCommandProperty);
        set => SetValue(AddTopCommandProperty, value);
    }

    public object AddTopCommandParameter
    {
        get => GetValue(AddTopCommandParameterProperty);
        set => SetValue(AddTopCommandParameterProperty, value);
    }

    public ICommand DeleteCommand
    {
        get => (ICommand)GetValue(DeleteCommandProperty);
        set => SetValue(DeleteCommandProperty, value);
    }

    public IList BottomItemsSource
    {
        get => (IList)GetValue(BottomItemsSourceProperty);
        set => SetValue(BottomItemsSourceProperty, value);
    }

    public bool HasError
    {
        get => (bool)GetValue(HasErrorProperty);
        set => SetValue(HasErrorProperty, value);
    }

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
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

    public IList TopItemsSource
    {
        get => (IList)GetValue(TopItemsSourceProperty);
        set => SetValue(TopItemsSourceProperty, value);
    }

    /// <summary>
    /// Does nothing for senders that are not a split or for a change to false. A change to true
    /// calls BringIntoView, which raises RequestBringIntoView so that an enclosing ScrollViewer
    /// scrolls the control into sight.
    /// </summary>
    private static void OnSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not SafetyLayoutSplit split)
        {
            return;
        }

        if ((bool)e.NewValue)
        {
            split.BringIntoView();
        }
    }
}
