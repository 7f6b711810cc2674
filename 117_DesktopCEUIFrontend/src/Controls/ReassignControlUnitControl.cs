/*
 * Defines a templated WPF control that opens a context menu of reassignment targets from a button
 * in its template. Four dependency properties hold the target provider, a menu command, the
 * DisableThis string and the current tree node. After the template is applied, the control hooks
 * the button's Click and stores itself in the menu's Tag, which gives menu content a reference to
 * the control. Each click toggles the menu. Opening fills it with a fresh target list, and closing
 * empties it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.DataTypes.TreeNodes;
using Shared.CE.DomainModel.Assignment;

namespace Desktop.CE.UI.Frontend.Controls;

public sealed class ReassignControlUnitControl : Control
{
    /// <summary>
    /// These are registered in the static constructor without metadata, so each property reads null
    /// until it is set or bound.
    /// </summary>
    public static readonly DependencyProperty TargetProviderProperty;
    public static readonly DependencyProperty MenuItemClickCommandProperty;
    public static readonly DependencyProperty DisableThisProperty;
    public static readonly DependencyProperty ItemProperty;

    /// <summary>
    /// Overriding the default style key makes WPF look up a theme style keyed by this type, not by
    /// Control.
    /// </summary>
    static ReassignControlUnitControl()
    {
        // Erstelle benutzerdefinierten Property für TargetProvider
        TargetProviderProperty =
            DependencyProperty.Register(
                nameof(TargetProvider),
                typeof(ReassignTargetProvider),
                typeof(ReassignControlUnitControl));
        // Erstelle benutzerdefinierten Property für den MenuItemClickCommand
        MenuItemClickCommandProperty =
            DependencyProperty.Register(
                nameof(MenuItemClickCommand),
                typeof(ICommand),
                typeof(ReassignControlUnitControl));
        // Erstelle benutzerdefinierten Property für DisableThis
        DisableThisProperty =
            DependencyProperty.Register(
                nameof(DisableThis),
                typeof(string),
                typeof(ReassignControlUnitControl));
        // Erstelle benutzerdefinierten Property für das Item
        ItemProperty =
            DependencyProperty.Register(
                nameof(Item),
                typeof(NodeViewModel),
                typeof(ReassignControlUnitControl));

        // Überschreibe die Standard-Template-Zuweisung für das Control
        DefaultStyleKeyProperty.OverrideMetadata(
            typeof(ReassignControlUnitControl),
            new FrameworkPropertyMetadata(typeof(ReassignControlUnitControl)));
    }

    public ReassignTargetProvider? TargetProvider
    {
        get => (ReassignTargetProvider?)GetValue(TargetProviderProperty);
        set => SetValue(TargetProviderProperty, value);
    }

    public ICommand? MenuItemClickCommand
    {
        get => (ICommand?)GetValue(MenuItemClickCommandProperty);
        set => SetValue(MenuItemClickCommandProperty, value);
    }

    public string? DisableThis
    {
        get => (string?)GetValue(DisableThisProperty);
        set => SetValue(DisableThisProperty, value);
    }

    public NodeViewModel? Item
    {
        get => (NodeViewModel?)GetValue(ItemProperty);
        set => SetValue(ItemProperty, value);
    }

    /// <summary>
    /// If the template has no element named PART_PossibleValueTriggerButton, or that element is not
    /// a Button, no handler is attached and the control does nothing on click.
    /// </summary>
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // Abrufen des im ControlTemplate verwendeten Buttons
        // und Verknüpfen des Click-Events mit dem TriggerButton_Click
        if (GetTemplateChild("PART_PossibleValueTriggerButton") is Button triggerButton)
        {
            triggerButton.Click += TriggerButton_Click;
            if (triggerButton.ContextMenu != null)
            {
            triggerButton.ContextMenu.Tag = this;
            }
        }
    }

    private void TriggerButton_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button triggerButton)
        {
            // Öffne das übergeordnet verknüpfte Kontextmenü relativ zum Button
            bool isOpening = !triggerButton.ContextMenu!.IsOpen;
            // The targets are fetched anew on every opening, so the menu shows the provider's
            // current list. A null provider yields an empty list, and the menu then opens empty.
            if (isOpening)
            {
                triggerButton.ContextMenu.ItemsSource = TargetProvider?.GetTargets() ?? [];
            }
            else
            {
                // Clearing the items on close discards the old list, so the next opening always
                // rebuilds it.
                triggerButton.ContextMenu.ItemsSource = null;
            }

            // IsOpen is set last, so the items are already in place when the menu shows.
            triggerButton.ContextMenu.IsOpen = isOpening;
        }
    }
}
