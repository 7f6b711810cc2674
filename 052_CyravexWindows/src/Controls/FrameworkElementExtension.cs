using System;
using System.Windows;

namespace Cyravex.Windows.Controls
{
    /// <summary>
    /// FrameworkElement extension class.
    /// </summary>
    public static class FrameworkElementExtension
    {
        /// <summary>
        /// Invokes the specified action after the control has been loaded.
        /// </summary>
        public static void ActionAfterLoaded<T>(this T element, Action<T> action) where T : FrameworkElement
        {
            // Runs the action synchronously if the element is already loaded, otherwise once on
            // the next Loaded event.
            if (element.IsLoaded)
            {
                action(element);
                return;
            }

            RoutedEventHandler? handler = null;
            handler = (sender, e) =>
            {
                // Unsubscribing first makes the action run only once, even if Loaded fires again
                // later.
                element.Loaded -= handler;
                action(element);
                return;
            };

            element.Loaded += handler;
        }
    }
}
