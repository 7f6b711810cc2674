/*
 * Attached properties give a WPF TextBox three independent reactions to the Return key: push the
 * Text binding to its source, raise LostFocus, or run a command. Each property's change callback
 * acts only when the target is a TextBox and adds or removes a static KeyDown handler through
 * WeakEventManager. Setting any of them on another element stores the value but has no effect. The
 * properties can be combined, and each runs its own handler on the same keystroke.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors
{
    public static class TextBoxHelpers
    {
        /// <summary>
        /// Defaults to false. Changing it runs OnUpdateBindingOnEnterChange, which wires or unwires
        /// the Return handler.
        /// </summary>
        public static readonly DependencyProperty UpdateBindingOnEnterProperty =
            DependencyProperty.RegisterAttached(
                "UpdateBindingOnEnter",
                typeof(bool),
                typeof(TextBoxHelpers),
                new PropertyMetadata(false, OnUpdateBindingOnEnterChange));

        /// <summary>
        /// A null element reads as false, the same as the default, rather than throwing.
        /// </summary>
        public static bool GetUpdateBindingOnEnter(DependencyObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            return (bool)obj.GetValue(UpdateBindingOnEnterProperty);
        }

        public static void SetUpdateBindingOnEnter(DependencyObject obj, bool value)
        {
            if (obj == null)
            {
                return;
            }

            obj.SetValue(UpdateBindingOnEnterProperty, value);
        }

        /// <summary>
        /// WPF raises this callback only when the value actually changes, so setting true twice
        /// does not add a second handler.
        /// </summary>
        private static void OnUpdateBindingOnEnterChange(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is TextBox textBox)
            {
                if ((bool)args.NewValue)
                {
                    WeakEventManager<TextBox, KeyEventArgs>.AddHandler(textBox, nameof(TextBox.KeyDown), OnTextBoxKeyDownUpdateBinding);
                }
                else
                {
                    WeakEventManager<TextBox, KeyEventArgs>.RemoveHandler(textBox, nameof(TextBox.KeyDown), OnTextBoxKeyDownUpdateBinding);
                }

            }
        }

        /// <summary>
        /// Does not set Handled, so the other Return behaviors and later KeyDown listeners still
        /// see the key.
        /// </summary>
        private static void OnTextBoxKeyDownUpdateBinding(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (sender is not TextBox textBox)
                {
                    return;
                }

                // Returns null when Text has no binding, in which case there is nothing to commit.
                BindingExpression be = textBox.GetBindingExpression(TextBox.TextProperty);
                be?.UpdateSource();
            }
        }

        /// <summary>
        /// Defaults to false. A true value makes Return raise LostFocus on the TextBox.
        /// </summary>
        public static readonly DependencyProperty TriggerLostFocusOnEnterProperty =
        DependencyProperty.RegisterAttached(
            "TriggerLostFocusOnEnter",
            typeof(bool),
            typeof(TextBoxHelpers),
            new PropertyMetadata(false, OnTriggerLostFocusOnEnterChanged));

        public static bool GetTriggerLostFocusOnEnter(DependencyObject obj)
        {
            if (obj == null)
            {
                return false;
            }

            return (bool)obj.GetValue(TriggerLostFocusOnEnterProperty);
        }

        public static void SetTriggerLostFocusOnEnter(DependencyObject obj, bool value)
        {
            if (obj == null)
            {
                return;
            }

            obj.SetValue(TriggerLostFocusOnEnterProperty, value);
        }

        private static void OnTriggerLostFocusOnEnterChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is not TextBox textBox)
            {
                return;
            }

            if ((bool)args.NewValue)
            {
                // Subscribe to the KeyDown event
                WeakEventManager<TextBox, KeyEventArgs>.AddHandler(textBox, nameof(TextBox.KeyDown), OnTextBoxKeyDownTriggerLosFocus);
            }
            else
            {
                // Unsubscribe from the KeyDown event
                WeakEventManager<TextBox, KeyEventArgs>.RemoveHandler(textBox, nameof(TextBox.KeyDown), OnTextBoxKeyDownTriggerLosFocus);
            }
        }

        /// <summary>
        /// Raises the LostFocus routed event with the TextBox as source, so LostFocus listeners
        /// run, while keyboard focus itself stays on the box.
        /// </summary>
        private static void OnTextBoxKeyDownTriggerLosFocus(object sender, KeyEventArgs e)
        {
            if (e.Key is Key.Return)
            {
                var textBox = sender as TextBox;
                textBox.RaiseEvent(new RoutedEventArgs(UIElement.LostFocusEvent, textBox));
            }
        }

        /// <summary>
        /// Holds the command to run on Return. Defaults to null, which means no handler is
        /// attached.
        /// </summary>
        public static readonly DependencyProperty OnEnterPressedCommandProperty =
            DependencyProperty.RegisterAttached(
                "OnEnterPressedCommand",
                typeof(ICommand),
                typeof(TextBoxHelpers),
                new PropertyMetadata(null, OnEnterPressedCommandChanged));

        /// <summary>
        /// Returns null for a null element, an unset value, or a value that is not an ICommand.
        /// </summary>
        public static ICommand? GetOnEnterPressedCommand(DependencyObject obj)
        {
            return obj?.GetValue(OnEnterPressedCommandProperty) as ICommand;
        }

        public static void SetOnEnterPressedCommand(DependencyObject obj, ICommand value)
        {
            obj?.SetValue(OnEnterPressedCommandProperty, value);
        }

        /// <summary>
        /// Removing before adding keeps a single handler when one command replaces another. Because
        /// the handler reads the current command at key time, it needs no reference to the new
        /// value.
        /// </summary>
        private static void OnEnterPressedCommandChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is not TextBox textBox)
            {
                return;
            }

            if (args.NewValue is ICommand)
            {
                // Subscribe to the KeyDown event
                WeakEventManager<TextBox, KeyEventArgs>.RemoveHandler(textBox, nameof(TextBox.KeyDown), OnTextBoxKeyDownExecuteCommand);
                WeakEventManager<TextBox, KeyEventArgs>.AddHandler(textBox, nameof(TextBox.KeyDown), OnTextBoxKeyDownExecuteCommand);
            }
            else
            {
                // Unsubscribe from the KeyDown event
                WeakEventManager<TextBox, KeyEventArgs>.RemoveHandler(textBox, nameof(TextBox.KeyDown), OnTextBoxKeyDownExecuteCommand);
            }
        }

        private static void OnTextBoxKeyDownExecuteCommand(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The command is looked up on every press, so the latest bound value is used.
                // Execute receives null as its parameter, and CanExecute is not consulted.
                var command = GetOnEnterPressedCommand(sender as DependencyObject);
                command?.Execute(null); // Execute the bound command

                // Only Return is marked handled, which stops the routed KeyDown from travelling
                // further. All other keys pass through untouched.
                e.Handled = true; // Prevent further handling
            }
        }
    }
}
