/*
 * A lookless WPF control that only exposes three dependency properties for a template to bind: the
 * items to show, a create command and the create button's caption. It has no logic of its own.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Controls;

public class GhostListBox : Control
{
    /// <summary>
    /// All three properties default to null, so until they are bound the template sees no items, no
    /// command and no caption.
    /// </summary>
    public static readonly DependencyProperty CreateCommandProperty = DependencyProperty.Register("CreateCommand", typeof(ICommand), typeof(GhostListBox), new PropertyMetadata(null));
    public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(GhostListBox), new PropertyMetadata(null));
    public static readonly DependencyProperty ButtonCreateTextProperty = DependencyProperty.Register("ButtonCreateText", typeof(string), typeof(GhostListBox), new PropertyMetadata(null));

    public string ButtonCreateText
    {
        get => (string)GetValue(ButtonCreateTextProperty);
        set => SetValue(ButtonCreateTextProperty, value);
    }

    public ICommand CreateCommand
    {
        get => (ICommand)GetValue(CreateCommandProperty);
        set => SetValue(CreateCommandProperty, value);
    }

    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }
}
