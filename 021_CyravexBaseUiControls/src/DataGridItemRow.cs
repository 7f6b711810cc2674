/*
 * Pairs a realized grid row's checkbox with the data item it belongs to.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Ui.Controls
{
    internal class DataGridItemRow
    {
        public DataGridItemRow(CheckBox checkBox, object item)
        {
            CheckBox = checkBox;
            Item = item;
        }
        public CheckBox CheckBox { get; }
        public object Item { get; }
    }
}
