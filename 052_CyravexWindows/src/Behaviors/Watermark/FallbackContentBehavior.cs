/*
 * Shows placeholder content over input controls and item lists while they are empty, drawn as a
 * FallbackContentPresenter adorner. Setting the attached Content hooks the control's load, focus
 * and value-change events. Each handler asks CanShowFallbackContent whether the control is empty,
 * then adds or removes the adorner. ItemsControls are tracked in a static map so their item and
 * ItemsSource changes can be traced back to the control; they are unhooked on unload and rehooked
 * on load. When FallbackViaTemplate is true, no adorner is added or removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Cyravex.Windows.Controls.NumericUpDown;

namespace Cyravex.Windows.Behaviors.Watermark;

public class FallbackContentBehavior
{
    public static readonly DependencyProperty FallbackViaTemplateProperty =
        DependencyProperty.RegisterAttached("FallbackViaTemplate", typeof(bool), typeof(FallbackContentBehavior), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty ContentProperty =
        DependencyProperty.RegisterAttached("Content", typeof(object), typeof(FallbackContentBehavior), new FrameworkPropertyMetadata(null, OnContentChanged));

    /// <summary>
    /// Keyed by each control's ItemContainerGenerator, because that generator, not the control, is
    /// the sender of ItemsChanged; each entry maps back to the owning control.
    /// </summary>
    private static readonly Dictionary<object, ItemsControl> ItemsWithFallback = new();

    #region Helpers

    private static bool CanShowFallbackContent(Control control)
    {
        if (control == null)
            return false;

        var showFallback = false;

        // ComboBox is tested before ItemsControl, which it derives from, so a combo box is judged
        // by its text rather than its items. A null Text does not count as empty here.
        if (control is ComboBox comboBox)
        {
            showFallback = string.Empty == comboBox.Text;
        }
        else if (control is TextBox textBox)
        {
            showFallback = string.IsNullOrEmpty(textBox.Text);
        }
        else if (control is PasswordBox passwordBox)
        {
            showFallback = string.IsNullOrEmpty(passwordBox.Password);
        }
        else if (control is ItemsControl itemsControl)
        {
            // True when there are no items or no ItemsSource at all, so items placed directly in
            // Items without an ItemsSource still count as empty.
            showFallback = itemsControl.Items.Count == 0 || itemsControl.ItemsSource == null;
        } else if (control is NumericUpDownControl numericUpDownControl)
        {
            // Judged by its NummericValue string; an empty or null value counts as empty.
            showFallback = string.IsNullOrEmpty(numericUpDownControl.NummericValue);
        }
        
        return showFallback;
    }

    public static object GetContent(DependencyObject d)
    {
        return d.GetValue(ContentProperty);
    }

    public static bool GetFallbackViaTemplate(DependencyObject obj)
    {
        return (bool)obj.GetValue(FallbackViaTemplateProperty);
    }

    private static void HiddenFallbackContent(UIElement control)
    {
        if (control == null)
            return;

        if (GetFallbackViaTemplate(control))
            return;

        // The adorner layer is null before the control sits in a visual tree that has one, in
        // which case nothing is removed.
        var adornerLayer = AdornerLayer.GetAdornerLayer(control);
        var items = adornerLayer?.GetAdorners(control);
        if (items == null)
        {
            return;
        }

        // Every FallbackContentPresenter on the control is removed, and other adorners are left in
        // place.
        foreach (var adorner in items.OfType<FallbackContentPresenter>())
        {
            adorner.Visibility = Visibility.Collapsed;
            adornerLayer.Remove(adorner);
        }
    }

    private static void ItemsSourceChanged(object sender, EventArgs e)
    {
        if (sender is not ItemsControl itemsControl)
        {
            return;
        }

        if (CanShowFallbackContent(itemsControl))
        {
            VisibleFallbackContent(itemsControl);
        }
        else
        {
            HiddenFallbackContent(itemsControl);
        }
    }

    private static void OnContentChanged(DependencyObject dObj, DependencyPropertyChangedEventArgs args)
    {
        if (dObj is not Control control)
        {
            return;
        }

        // Loaded shows the fallback once an adorner layer exists. LostKeyboardFocus reuses that
        // handler, so an empty control shows the fallback again when it is left.
        control.Loaded += OnControlLoaded;

        if (dObj is ComboBox)
        {
            control.GotKeyboardFocus += OnControlGotFocus;
            control.LostKeyboardFocus += OnControlLoaded;
        }
        else if (dObj is TextBox)
        {
            control.GotKeyboardFocus += OnControlGotFocus;
            control.LostKeyboardFocus += OnControlLoaded;
            (control as TextBox).TextChanged += OnTextChanged;
        }
        else if (dObj is PasswordBox)
        {
            control.GotKeyboardFocus += OnControlGotFocus;
            control.LostKeyboardFocus += OnControlLoaded;
            (control as PasswordBox).PasswordChanged += OnPasswordChanged;
        }
        else if (dObj is NumericUpDownControl)
        {
            control.GotKeyboardFocus += OnControlGotFocus;
            control.LostKeyboardFocus += OnControlLoaded;
            (control as NumericUpDownControl).NummericValueChanged += OnNummericValueChanged;
        }
        else if (dObj is ItemsControl itemsControl)
        {
            // ItemsControls are registered at once and again on each load, since unloading drops
            // the registration.
            RegisterItemsControl(itemsControl);
            itemsControl.Loaded -= OnItemsControlLoaded;
            itemsControl.Loaded += OnItemsControlLoaded;
            itemsControl.Unloaded -= OnItemsControlUnloaded;
            itemsControl.Unloaded += OnItemsControlUnloaded;
        }
    }

    private static void OnControlGotFocus(object sender, RoutedEventArgs e)
    {
        if (sender is not Control control)
        {
            return;
        }

        // Focus only hides the fallback when the control already holds a value; an empty focused
        // control keeps it.
        if (!CanShowFallbackContent(control))
        {
            HiddenFallbackContent(control);
        }
    }

    private static void OnControlLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not Control control)
        {
            return;
        }

        if (CanShowFallbackContent(control))
        {
            VisibleFallbackContent(control);
        }
    }

    private static void RegisterItemsControl(ItemsControl itemsControl)
    {
        // The generator key makes registration idempotent, so a Loaded after the first
        // registration adds no second set of handlers.
        if (ItemsWithFallback.ContainsKey(itemsControl.ItemContainerGenerator))
            return;

        itemsControl.ItemContainerGenerator.ItemsChanged += OnItemsChanged;
        ItemsWithFallback.Add(itemsControl.ItemContainerGenerator, itemsControl);

        // Tracks replacement of ItemsSource on this control through the property descriptor;
        // OnItemsControlUnloaded detaches it again.
        DependencyPropertyDescriptor
            .FromProperty(ItemsControl.ItemsSourceProperty, itemsControl.GetType())
            .AddValueChanged(itemsControl, ItemsSourceChanged);
    }

    private static void OnItemsControlLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is ItemsControl itemsControl)
            RegisterItemsControl(itemsControl);
    }

    private static void OnItemsControlUnloaded(object sender, RoutedEventArgs e)
    {
        // Remove returns false for a control that was never registered, so no handlers are
        // detached for it.
        if (sender is not ItemsControl itemsControl || !ItemsWithFallback.Remove(itemsControl.ItemContainerGenerator))
            return;

        itemsControl.ItemContainerGenerator.ItemsChanged -= OnItemsChanged;
        DependencyPropertyDescriptor
            .FromProperty(ItemsControl.ItemsSourceProperty, itemsControl.GetType())
            .RemoveValueChanged(itemsControl, ItemsSourceChanged);
    }

    private static void OnItemsChanged(object sender, ItemsChangedEventArgs e)
    {
        // Generators not in the map, such as those of unloaded controls, are ignored.
        if (ItemsWithFallback.TryGetValue(sender, out var itemsControl))
        {
            if (CanShowFallbackContent(itemsControl))
            {
                VisibleFallbackContent(itemsControl);
            }
            else
            {
                HiddenFallbackContent(itemsControl);
            }
        }
    }

    /// <summary>
    /// Value edits toggle the adorner both ways, unlike focus, which only hides it.
    /// </summary>
    private static void OnNummericValueChanged(object sender, string s)
    {
        if (sender is not NumericUpDownControl control)
        {
            return;
        }

        if (CanShowFallbackContent(control))
        {
            VisibleFallbackContent(control);
        }
        else
        {
            HiddenFallbackContent(control);
        }
    }

    private static void OnPasswordChanged(object sender, RoutedEventArgs e)
    {
        if (sender is not PasswordBox passwordBox)
        {
            return;
        }

        if (CanShowFallbackContent(passwordBox))
        {
            VisibleFallbackContent(passwordBox);
        }
        else
        {
            HiddenFallbackContent(passwordBox);
        }
    }

    private static void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        if (sender is not TextBox textBox)
        {
            return;
        }

        if (CanShowFallbackContent(textBox))
        {
            VisibleFallbackContent(textBox);
        }
        else
        {
            HiddenFallbackContent(textBox);
        }
    }

    public static void SetContent(DependencyObject d, object value)
    {
        d.SetValue(ContentProperty, value);
    }

    public static void SetFallbackViaTemplate(DependencyObject obj, bool value)
    {
        obj.SetValue(FallbackViaTemplateProperty, value);
    }

    private static void VisibleFallbackContent(UIElement control)
    {
        if (control == null)
            return;

        if (GetFallbackViaTemplate(control))
            return;

        var adornerLayer = AdornerLayer.GetAdornerLayer(control);
        // Returns early when the control already carries a presenter, so repeated calls add at
        // most one. GetAdorners returns null when the control has none, and the check treats that
        // as no presenter.
        if (adornerLayer == null || adornerLayer.GetAdorners(control)?.OfType<FallbackContentPresenter>().Any() == true)
            return;

        // The presenter receives the control and the Content value current at the moment it is
        // added.
        adornerLayer.Add(new FallbackContentPresenter(control, GetContent(control)));
    }

    #endregion
}
