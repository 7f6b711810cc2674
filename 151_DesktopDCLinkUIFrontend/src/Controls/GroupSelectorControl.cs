/*
 * Drop-down selector whose template supplies a trigger button with a context menu. Clicking the
 * button toggles the menu. The item source, click command, axis id, axis name and group id only
 * hold values for the template's bindings. OnApplyTemplate wires the button and tags its menu with
 * this control, because a context menu is not part of the control's visual tree and cannot reach
 * it through ordinary ancestor bindings.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.DCLink.UI.Backend.Models;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class GroupSelectorControl : Control
{
    public static readonly DependencyProperty ItemSourceProperty =
        DependencyProperty.Register(nameof(ItemSource), typeof(IEnumerable<GroupSelectorModel>),
            typeof(GroupSelectorControl), new PropertyMetadata(null));

    public static readonly DependencyProperty MenuItemClickCommandProperty =
        DependencyProperty.Register(nameof(MenuItemClickCommand), typeof(ICommand), typeof(GroupSelectorControl),
            new PropertyMetadata(null));

    public static readonly DependencyProperty AxisIdProperty = DependencyProperty.Register(
        nameof(AxisId), typeof(string), typeof(GroupSelectorControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty AxisNameProperty = DependencyProperty.Register(
        nameof(AxisName), typeof(string), typeof(GroupSelectorControl), new PropertyMetadata(string.Empty));

    public static readonly DependencyProperty GroupIdProperty = DependencyProperty.Register(
        nameof(GroupId), typeof(int), typeof(GroupSelectorControl), new PropertyMetadata(default(int)));

    static GroupSelectorControl()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupSelectorControl),
            new FrameworkPropertyMetadata(typeof(GroupSelectorControl)));
    }

    public IEnumerable<GroupSelectorModel> ItemSource
    {
        get { return (IEnumerable<GroupSelectorModel>)GetValue(ItemSourceProperty); }
        set { SetValue(ItemSourceProperty, value); }
    }

    public ICommand MenuItemClickCommand
    {
        get { return (ICommand)GetValue(MenuItemClickCommandProperty); }
        set { SetValue(MenuItemClickCommandProperty, value); }
    }

    public string AxisId
    {
        get { return (string)GetValue(AxisIdProperty); }
        set { SetValue(AxisIdProperty, value); }
    }

    public string AxisName
    {
        get { return (string)GetValue(AxisNameProperty); }
        set { SetValue(AxisNameProperty, value); }
    }

    public int GroupId
    {
        get { return (int)GetValue(GroupIdProperty); }
        set { SetValue(GroupIdProperty, value); }
    }

    /// <summary>
    /// Runs each time the template is applied. If the template has no Button named
    /// PART_PossibleValueTriggerButton, nothing is wired and the menu is never opened by a click.
    /// The Tag is set only here, so a context menu assigned to the button later will not carry it.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        var triggerButton = GetTemplateChild("PART_PossibleValueTriggerButton") as Button;
        if (triggerButton != null)
        {
            triggerButton.Click += TriggerButton_Click;
            if (triggerButton.ContextMenu != null)
            {
                triggerButton.ContextMenu.Tag = this;
            }
        }
    }

    /// <summary>
    /// Toggles instead of only opening, so a second click closes a menu that is already open.
    /// </summary>
    private void TriggerButton_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button triggerButton)
        {
            triggerButton.ContextMenu.IsOpen = !triggerButton.ContextMenu.IsOpen;
        }
    }
}
