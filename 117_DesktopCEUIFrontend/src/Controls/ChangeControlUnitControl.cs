/*
 * A templated WPF control that exposes three bindable dependency properties for its style to bind
 * against: a collection of ChangeControlUnitModel items, a command and an enabled flag. The static
 * constructor registers these properties and keys the default style to this type, so the control's
 * look comes from a style keyed to ChangeControlUnitControl. When the template is applied, the
 * control finds the template's trigger button and makes each click toggle that button's context
 * menu. It also sets the menu's Tag to this control, so the menu can reach the control through its
 * Tag.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Shared.CE.DomainModel;

namespace Desktop.CE.UI.Frontend.Controls;

public class ChangeControlUnitControl : System.Windows.Controls.Control
{
    static ChangeControlUnitControl()
    {
        // Registered in the static constructor, which assigns the static readonly fields below
        // before any instance exists; the null default means there are no items until something is
        // bound.
        CuTypesSourceProperty = DependencyProperty.Register(
            "CuTypesSource",
            typeof(IEnumerable<ChangeControlUnitModel>),
            typeof(ChangeControlUnitControl),
            new PropertyMetadata(null));

        MenuItemClickCommandProperty = DependencyProperty.Register(
            "MenuItemClickCommand",
            typeof(ICommand),
            typeof(ChangeControlUnitControl),
            new PropertyMetadata(null));

        // Defaults to false, so the change stays disabled until a binding sets it to true.
        CuChangeIsEnabledProperty = DependencyProperty.Register(
            "CuChangeIsEnabled",
            typeof(bool),
            typeof(ChangeControlUnitControl),
            new PropertyMetadata(false));

        // Without this override the control would look for a style keyed to its base type and
        // would not get the template that contains PART_PossibleValueTriggerButton.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ChangeControlUnitControl),
            new FrameworkPropertyMetadata(typeof(ChangeControlUnitControl)));
    }

    /// <summary>
    /// Dependency property of CuTypesSource .
    /// </summary>
    public static readonly DependencyProperty CuTypesSourceProperty;

    /// <summary>
    /// Collection of control unit types
    /// </summary>
    public IEnumerable<ChangeControlUnitModel> CuTypesSource
    {
        get { return (IEnumerable<ChangeControlUnitModel>)GetValue(CuTypesSourceProperty); }
        set { SetValue(CuTypesSourceProperty, value); }
    }

    /// <summary>
    /// Dependency property of MenuItemClickCommand.
    /// </summary>
    public static readonly DependencyProperty MenuItemClickCommandProperty;

    /// <summary>
    /// Command for triggering menu item click events.
    /// </summary>
    public ICommand MenuItemClickCommand
    {
        get { return (ICommand)GetValue(MenuItemClickCommandProperty); }
        set { SetValue(MenuItemClickCommandProperty, value); }
    }

    /// <summary>
    /// Dependency property of CuChangeIsEnabled.
    /// </summary>
    public static readonly DependencyProperty CuChangeIsEnabledProperty;

    /// <summary>
    /// Enables/disables change CU file
    /// </summary>
    public bool CuChangeIsEnabled
    {
        get { return (bool)GetValue(CuChangeIsEnabledProperty); }
        set { SetValue(CuChangeIsEnabledProperty, value); }
    }

    /// <inheritdoc />
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // The part is optional: if the template has no Button with this name, no click handler is
        // wired and no menu is tagged.
        if (GetTemplateChild("PART_PossibleValueTriggerButton") is Button openPopupTriggerButton)
        {
            openPopupTriggerButton.Click += TriggerButton_Click;
            if (openPopupTriggerButton.ContextMenu != null)
                openPopupTriggerButton.ContextMenu.Tag = this;
        }
    }

    private void TriggerButton_Click(object sender, RoutedEventArgs e)
    {
        // Flipping IsOpen makes one click open the menu and the next click close it.
        if (sender is Button openPopupTriggerButton)
            openPopupTriggerButton.ContextMenu.IsOpen = !openPopupTriggerButton.ContextMenu.IsOpen;
    }
}
