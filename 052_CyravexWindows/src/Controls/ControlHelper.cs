using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls
{
    /// <summary>
    /// Helper class that adds additional functionality to Control.
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// Finds a visual element in the Template of a control. Throws an XamlException if the element can't be found.
        /// </summary>
        /// <exception cref="System.Xaml.XamlException"></exception>
        /// <returns>The visual element.</returns>
        public static T Find<T>(Control control, string templatePartName)
            where T : DependencyObject
        {
            // Find differs from TryFind only in throwing when the lookup returns null.
            T? visualElement = TryFind<T>(control, templatePartName);

            if (visualElement == null)
            {
                throw new System.Xaml.XamlException($"Template part {templatePartName} of type {typeof(T).AssemblyQualifiedName} not found.");
            }

            return visualElement;
        }

        /// <summary>
        /// Finds a visual element in the Template of a control. Returns null if the element can't be found.
        /// </summary>
        /// <returns>The visual element or null.</returns>
        public static T? TryFind<T>(Control control, string templatePartName)
            where T : DependencyObject
        {
            // FindName searches the namescope of the applied template. It returns null before the
            // template has been applied, and the cast returns null when the named element is of
            // another type.
            return control.Template.FindName(templatePartName, control) as T;
        }
    }
}
