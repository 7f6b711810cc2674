/*
 * Localizes the first cell of a DataRowView, which is expected to hold a KeyValuePair<string,
 * string>, by passing the pair's key to TextIdInTextCsvConverter with the same parameter. When no
 * text is found, the raw cell is returned; values that are not row views, and rows with no cells
 * or a null first cell, give null.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Text;

namespace Cyravex.Base.Prism.SelectionTool.Text
{
    public class TextInDataRowConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var dataRowView = value as DataRowView;
            if (dataRowView == null)
            {
                return null;
            }

            var rows = dataRowView.Row.ItemArray;
            if (!rows.Any())
            {
                return null;
            }
            var kvpRow = rows.FirstOrDefault();
            if (kvpRow == null)
            {
                return null;
            }

            // The cell is unboxed to KeyValuePair<string, string> and only its Key is used, so
            // "Enum" and "Prefix" work as they do in TextIdInTextCsvConverter.
            string permissibleText = new TextIdInTextCsvConverter().Convert(((System.Collections.Generic.KeyValuePair<string, string>)kvpRow).Key, targetType, parameter, culture) as string;
            if (string.IsNullOrEmpty(permissibleText))
            {
                // The fallback returns the whole pair, not just its key.
                return kvpRow;
            }

            return permissibleText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
