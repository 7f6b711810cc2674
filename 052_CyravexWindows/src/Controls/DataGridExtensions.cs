using System;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls
{
    public static class DataGridExtensions
    {
        // Adds missing columns from a specified object to the DataGrid.
        // the header is equal to the property name of the object.
        // the type of the column is determined by the type of the property.
        public static void AddColumnsFromObject(this DataGrid dataGrid, object obj)
        {
            ArgumentNullException.ThrowIfNull(obj);

            var properties = obj.GetType().GetProperties();

            foreach (var propertyInfo in properties)
            {
                DataGridColumn newColumn = CreateColumn(propertyInfo);

                // A column counts as existing when its header text equals the property name, so
                // columns carrying other headers are not detected as matches.
                if (!dataGrid.Columns.Any(c => c.Header?.ToString() == propertyInfo.Name))
                {
                    dataGrid.Columns.Add(newColumn);
                }
            }
        }

        private static DataGridColumn CreateColumn(PropertyInfo propertyInfo)
        {
            DataGridColumn newColumn;

            // Only bool properties get a check-box column. Nullable<bool> reports TypeCode.Object
            // and so gets a text column.
            if (Type.GetTypeCode(propertyInfo.PropertyType) == TypeCode.Boolean)
            {
                newColumn = new DataGridCheckBoxColumn();
            }
            else
            {
                newColumn = new DataGridTextColumn();
            }

            // Columns receive only a header; no Binding is set here.
            newColumn.Header = propertyInfo.Name;

            return newColumn;
        }

        public static void CreateColumnsFromObject(this DataGrid dataGrid, object obj)
        {
            ArgumentNullException.ThrowIfNull(obj);

            // Unlike AddColumnsFromObject, this removes the existing columns first, then adds one
            // column per public property in reflection order.
            dataGrid.Columns.Clear();

            foreach(var property in obj.GetType().GetProperties())
            {
                var newColumn = CreateColumn(property);
                dataGrid.Columns.Add(newColumn);
            }
        }
    }
}
