/*
 * Lets a FrameworkElement run commands from key gestures on PreviewKeyDown. That event tunnels, so
 * the keys fire before the focused child can consume them. Assigning the attached InputBindings
 * hooks PreviewKeyDown and Unloaded. Unloading trades both for a Loaded handler that hooks them
 * again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors
{
    public class PreviewInputBindingsBehavior
    {
        public static DependencyProperty InputBindingsProperty =
            DependencyProperty.RegisterAttached("InputBindings", typeof (InputBindingCollection), typeof (PreviewInputBindingsBehavior), new UIPropertyMetadata(OnInputBindingsChanged));

        public static InputBindingCollection GetInputBindings(DependencyObject obj)
        {
            return (InputBindingCollection)obj.GetValue(InputBindingsProperty);
        }

        private static void HandleInputBindings(object sender, KeyEventArgs e)
        {
            var inputBindings = GetInputBindings((FrameworkElement)sender);
            if (inputBindings == null)
                return;

            foreach (InputBinding inputBinding in inputBindings)
            {
                var keyGesture = inputBinding.Gesture as KeyGesture;

                // A binding matches only when its gesture is a KeyGesture with the same key and
                // exactly the current modifiers. For example, a Ctrl+S gesture fires for Ctrl+S
                // but not for Ctrl+Shift+S. Bindings with other gestures, such as mouse gestures,
                // are skipped. The loop does not stop at the first match, so every matching
                // binding runs.
                if (keyGesture != null 
                    && keyGesture.Key == e.Key 
                    && keyGesture.Modifiers == Keyboard.Modifiers 
                    && inputBinding.Command != null)
                {
                    // The command gets the integer 0 as its parameter rather than the binding's
                    // CommandParameter, and CanExecute is not consulted. Marking the event handled
                    // keeps later handlers of this key press from seeing it.
                    inputBinding.Command.Execute(0);
                    e.Handled = true;
                }
            }
        }

        private static void OnInputBindingsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = obj as FrameworkElement;

            if (frameworkElement == null)
                return;

            frameworkElement.PreviewKeyDown -= HandleInputBindings;
            frameworkElement.PreviewKeyDown += HandleInputBindings;

            frameworkElement.Unloaded -= OnUnloaded;
            frameworkElement.Unloaded += OnUnloaded;
        }

        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var frameworkElement = (FrameworkElement) sender;
            frameworkElement.Unloaded -= OnUnloaded;
            frameworkElement.PreviewKeyDown -= HandleInputBindings;

            frameworkElement.Loaded -= OnLoaded;
            frameworkElement.Loaded += OnLoaded;
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var frameworkElement = (FrameworkElement) sender;
            frameworkElement.Loaded -= OnLoaded;

            frameworkElement.PreviewKeyDown -= HandleInputBindings;
            frameworkElement.PreviewKeyDown += HandleInputBindings;

            frameworkElement.Unloaded -= OnUnloaded;
            frameworkElement.Unloaded += OnUnloaded;
        }

        public static void SetInputBindings(DependencyObject obj, InputBindingCollection value)
        {
            obj.SetValue(InputBindingsProperty, value);
        }
    }
}
