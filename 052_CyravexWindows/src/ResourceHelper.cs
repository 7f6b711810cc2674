/*
 * Reads setter values from keyed Styles and replaces resources in an element's own resource
 * dictionary.
 */
using System;
using System.Linq;
using System.Windows;

namespace Cyravex.Windows
{
    public class ResourceHelper
    {
        public static object GetSetterFromStyle(FrameworkElement element, string resourceName, string propertyName)
        {
            return GetSetterFromStyle(element.Resources, resourceName, propertyName);
        }


        public static object GetSetterFromStyle(ResourceDictionary resources, string resourceName, string propertyName)
        {
            Style style = resources[resourceName] as Style;
            // Null is returned when the key is missing, when the resource is not a Style, or when
            // no Setter's property has that name. If several setters match, the first one wins.
            if (style?.Setters.OfType<Setter>().FirstOrDefault(s => s.Property.Name == propertyName) is not { } setter)
            {
                return null;
            }

            return setter.Value;
        }


        public static void UpdateResourceProperty<T>(FrameworkElement frameworkElement, T newValue, string resourceName)
        {
            ArgumentNullException.ThrowIfNull(frameworkElement, nameof(frameworkElement));
            if (string.IsNullOrEmpty(resourceName))
            {
                throw new ArgumentNullException(nameof(resourceName));
            }

            // FindResource searches up the element tree and throws if the key is not found
            // anywhere. The new value is stored only when the found resource is a T. It is written
            // into the element's local Resources, where it shadows any inherited entry with the
            // same key.
            if (!(frameworkElement.FindResource(resourceName) is T))
            {
                return;
            }
            
            frameworkElement.Resources[resourceName] = newValue;
        }
    }
}
