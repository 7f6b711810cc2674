/*
 * Wraps a bound value in a new ObservableCollection<object>: null becomes an empty collection and
 * anything else becomes a one-element collection. ConvertBack returns its input unchanged and does
 * not unwrap the collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.SelectionTool.Program.Modules.DeviceImport.Converter
{
    public class ToCollectionConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? new ObservableCollection<object>() : new ObservableCollection<object> { value };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        #endregion Methods
    }
}
