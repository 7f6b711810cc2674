/*
 * WPF value converter that shows a bound element only while its collection holds items: a count
 * above zero gives Visible and zero gives Collapsed.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Converter
{
    internal class EmptyCollectionVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a collection, null included, returns Binding.DoNothing, so the
            // target keeps its current visibility.
            if (value is not ICollection collection)
            {
                return Binding.DoNothing;
            }

            return collection.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
