using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using C1.WPF.DataGrid;

namespace Cyravex.Windows.Extensions.ComponentOne.Controls.DataGrid;

/// <summary>
///     A C1.WPF DataGrid Template Column which consideres the current application language on the export.
/// </summary>
public class C1DataGridTemplateColumn : C1.WPF.DataGrid.DataGridTemplateColumn
{
    /// <summary>
    ///     Gets or sets the automatic update property value.
    /// </summary>
    public bool AutoUpdate { get; set; }

    /// <summary>
    ///     Gets or sets the binding of the column value.
    /// </summary>
    public Binding Binding { get; set; }

    public bool CopyWithoutQuotes { get; set; }

    public bool DoNotCopyToClipboard { get; set; }

    /// <summary>
    /// Every bound row gets its own handler, stored so UnbindCellContent can detach the same
    /// instance.
    /// </summary>
    public override void BindCellContent(FrameworkElement cellContent, DataGridRow row)
    {
        // set event handler for updating the cells (/column) after changing a edited property (PropertyChanged event)
        // the DataItem of the row must implement 'INotifyPropertyChanged', otherwise an exception is thrown
        if (row.DataItem is not INotifyPropertyChanged notifyPropertyChanged)
        {
            throw new Exception(string.Format(BindingTypeException, row.DataItem.GetType()));
        }

        PropertyChangedEventHandler eventHandler = (sender, args) => OnDataContextPropertyChanged(args, row);
        // Dictionary.Add throws if the row is bound again before being unbound.
        _rowDataContextChanged.Add(row, eventHandler);

        notifyPropertyChanged.PropertyChanged += eventHandler;

        base.BindCellContent(cellContent, row);
    }

    /// <summary>
    ///     Gets the row cell text.
    /// </summary>
    /// <param name="row">The row which contains the cell.</param>
    /// <returns>The cell text.</returns>
    public override string? GetCellText(DataGridRow row)
    {
        // Returning null leaves this column's cell out of the copied text, unlike an empty string
        // for a null value.
        if (DoNotCopyToClipboard)
        {
            return null;
        }

        var value = GetCellValue(row);
        if (value == null)
        {
            return string.Empty;
        }

        if (CopyWithoutQuotes)
        {
            return $"{value}";
        }

        // By default the value is wrapped in double quotes, e.g. 12.5 copies as "12.5".
        return $"\"{value}\"";
    }

    /// <summary>
    ///     Gets the cell value of the specified row.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <returns>The value.</returns>
    public override object? GetCellValue(DataGridRow row)
    {
        var source = row.DataItem;

        if (Binding == null)
        {
            return null;
        }

        // Reads the property named by the binding path directly from the row item, so only a
        // single property name is looked up, not a nested path.
        var property = source.GetType().GetProperty(Binding.Path.Path);

        if (null == property)
        {
            return null;
        }

        var value = property.GetValue(source, null);

        if (value == null)
        {
            return null;
        }

        if (Binding.Converter == null)
        {
            return value;
        }

        // The converter is called with no target type.
        return Binding.Converter.Convert(
            value,
            null!,
            Binding.ConverterParameter,
            Binding.ConverterCulture);
    }

    /// <summary>
    ///     Gets the group text.
    /// </summary>
    /// <param name="groupRow">The group row.</param>
    /// <returns>The group text.</returns>
    public override string GetGroupText(DataGridGroupRow groupRow)
    {
        var text = base.GetGroupText(groupRow);

        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        // Group text is always quoted, independent of CopyWithoutQuotes.
        return $"\"{text}\"";
    }

    private void OnDataContextPropertyChanged(PropertyChangedEventArgs args, DataGridRow row)
    {
        if (Binding == null || Binding.Path == null || row == null)
        {
            return;
        }

        // Only changes to the bound property trigger a refresh; other property changes on the item
        // are ignored.
        if (args.PropertyName != Binding.Path.Path)
        {
            return;
        }

        // Runs on the grid's dispatcher because PropertyChanged may be raised on another thread.
        DataGrid.Dispatcher.Invoke(() =>
        {
            // The row may have been removed from the grid since the handler was attached.
            var existingRow = DataGrid.Rows.FirstOrDefault(item => object.Equals(item, row));
            if (existingRow == null)
            {
                return;
            }

            if (!AutoUpdate)
            {
                return;
            }

            existingRow.Refresh(true, true, true);
            // The parent group is refreshed too, so group headers reflect the new value.
            existingRow.ParentGroup?.Refresh(true, true, true);
        });
    }

    /// <summary>
    ///     Sets the cell value of the specified row.
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="value">The value.</param>
    public override void SetCellValue(DataGridRow row, System.Object value)
    {
        if (Binding == null)
        {
            return;
        }

        var source = row.DataItem;

        var property = source.GetType().GetProperty(Binding.Path.Path);

        if (property == null)
        {
            return;
        }

        if (Binding.Converter != null)
        {
            value = Binding.Converter.ConvertBack(value, null!, Binding.ConverterParameter, Binding.ConverterCulture);
        }

        var converter = TypeDescriptor.GetConverter(property.PropertyType);

        object obj = null!;

        try
        {
            // The type converter parses with the invariant culture, so a value like "1,5" can fail
            // here for a double.
            obj = value == null || property.PropertyType.IsInstanceOfType(value) ? value! : converter.ConvertFrom(value!);
        }
        catch (Exception)
        {
            if (converter is DoubleConverter && value is string stringValue)
            {
                var trimmedValue = stringValue.Trim();
                var format = (NumberFormatInfo)CultureInfo.CurrentCulture.GetFormat(typeof(NumberFormatInfo))!;
                // Fallback for doubles: parses the trimmed text with the current culture's number
                // format and any number style.
                obj = double.Parse(trimmedValue, NumberStyles.Any, format);
            }
            else
            {
                throw;
            }
        }

        // A null result leaves the property unchanged.
        if (obj != null)
        {
            property.SetValue(source, obj);
        }
    }

    /// <summary>
    ///     Unbinds the cell content.
    /// </summary>
    /// <param name="cellContent">Content of the cell.</param>
    /// <param name="row">The row.</param>
    public override void UnbindCellContent(FrameworkElement cellContent, DataGridRow row)
    {
        // Detaches the handler added in BindCellContent; rows never bound are skipped.
        if (row.DataItem is INotifyPropertyChanged notifyPropertyChanged
            && _rowDataContextChanged.ContainsKey(row))
        {
            var eventHandler = _rowDataContextChanged[row];
            notifyPropertyChanged.PropertyChanged -= eventHandler;

            _rowDataContextChanged.Remove(row);
        }

        base.UnbindCellContent(cellContent, row);
    }

    private readonly IDictionary<DataGridRow, PropertyChangedEventHandler> _rowDataContextChanged = new Dictionary<DataGridRow, PropertyChangedEventHandler>();
    private const string BindingTypeException = "The \"DataContext/DataItem\" of the row must implement \"INotifyPropertyChanged\". (Type of Context: {0})";
}
