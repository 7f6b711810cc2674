/*
 * Replaces any bound value with a new, empty ObservableCollection<object>, a fresh instance on
 * each call; it works one way only, because ConvertBack throws NotSupportedException.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.Views.Converters
{
    internal class SetEmptyCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new ObservableCollection<object>();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
