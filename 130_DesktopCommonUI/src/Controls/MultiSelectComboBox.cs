// Combo box for several choices out of a list, which 183's dimensioning views place by name (the class was missing).
using System.Windows.Controls;
using Desktop.Common.UI.DataTypes;

namespace Desktop.Common.UI.Controls
{
    /// <summary>
    /// A combo box over a MultiSelectComboBoxViewModel: its items are the view model's values, each of which carries
    /// its own IsSelected, so several may be selected at once.
    /// </summary>
    public class MultiSelectComboBox : ComboBox
    {
        public MultiSelectComboBox()
        {
            DataContextChanged += (_, e) =>
            {
                if (e.NewValue is MultiSelectComboBoxViewModel viewModel)
                {
                    ItemsSource = viewModel.ValueList;
                }
            };
        }
    }
}
