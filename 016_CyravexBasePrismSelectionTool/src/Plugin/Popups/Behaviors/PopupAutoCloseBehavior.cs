/*
 * WPF behavior that makes a popup control run its own default footer command as soon as it loads,
 * but only when AutoClose is true. On Loaded it looks among the popup's descendants for the
 * element named PART_Footer. It then takes the first button there with IsDefault set and executes
 * that button's command if it can run. OnAttached wires the handlers, so AutoClose must already
 * hold its value when the control loads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Cyravex.Base.Ui.Controls;
using Cyravex.Windows;
using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows.Interactivity;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.Popups.Behaviors;

internal class PopupAutoCloseBehavior : Behavior<PopupControl>
{
    /// <summary>
    /// Defaults to false, so without a binding or setter the behavior does nothing on load.
    /// </summary>
    public static readonly DependencyProperty AutoCloseProperty = DependencyProperty.Register("AutoClose", typeof(bool), typeof(PopupAutoCloseBehavior), new PropertyMetadata(false));

    private const string FooterArea = "PART_Footer";

    public bool AutoClose
    {
        get
        {
            return (bool)GetValue(AutoCloseProperty);
        }
        set
        {
            SetValue(AutoCloseProperty, value);
        }
    }

    private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs args)
    {
        ((FrameworkElement)base.AssociatedObject).Loaded -= OnAssociatedObjectUnloaded;
        if (!AutoClose)
        {
            return;
        }
        FrameworkElement frameworkElement = DependencyObjectHelper.FindChildren<FrameworkElement>(base.AssociatedObject, FooterArea).FirstOrDefault();
        if (frameworkElement == null)
        {
            // The footer is required only while AutoClose is on. Popups without it load normally
            // under the default.
            throw new Exception($"The popup of {((object)base.AssociatedObject).GetType()} needs a {typeof(FrameworkElement)} with name '{FooterArea}'.");
        }
        // If several buttons are default, the first found wins. If there is no default button or
        // it has no command, nothing runs.
        ICommand command = (from button in DependencyObjectHelper.FindChildren<Button>(frameworkElement)
                            where button.IsDefault
                            select button).FirstOrDefault()?.Command;
        // CanExecute is checked first so a disabled command is not forced. Both calls pass null as
        // the parameter.
        if (command != null && command.CanExecute(null))
        {
            command.Execute(null);
        }
    }

    private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs args)
    {
        ((FrameworkElement)base.AssociatedObject).Unloaded -= OnAssociatedObjectLoaded;
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        ((FrameworkElement)base.AssociatedObject).Loaded += OnAssociatedObjectLoaded;
        ((FrameworkElement)base.AssociatedObject).Unloaded += OnAssociatedObjectUnloaded;
    }
}
