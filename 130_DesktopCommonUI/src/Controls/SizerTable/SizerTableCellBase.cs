using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls.SizerTable
{
    /// <summary>
    /// Base of the cells of a SizerTable: PropertyName names the property of the row the cell edits; the table
    /// reports focus changes and key presses of a cell with its row index and this name.
    /// </summary>
    public abstract class SizerTableCellBase : Control
    {
        public static readonly DependencyProperty PropertyNameProperty = DependencyProperty.Register(
            nameof(PropertyName), typeof(string), typeof(SizerTableCellBase), new PropertyMetadata(string.Empty));

        public string PropertyName
        {
            get => (string)GetValue(PropertyNameProperty);
            set => SetValue(PropertyNameProperty, value);
        }
    }
}
