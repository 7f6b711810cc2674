/*
 * Sets up the view, starting _lastCaretIndex at -1, and collects the editable controls that form
 * one grid row for the keyboard navigation handlers.
 */
using System.Windows;
using Control = System.Windows.Controls.Control;
using System.Windows.Controls;
using System.Collections.Generic;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using System.Linq;
using Desktop.Common.UI.Extensions;
using Desktop.Common.UI.Controls.TranslatedText;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views
{
    public partial class GearRatioView : UserControl
    {
        private int _lastCaretIndex;

        public GearRatioView()
        {
            InitializeComponent();
            _lastCaretIndex = -1;
        }

        private IEnumerable<Control> GetCellsFromRow(ListView listView, int rowIndex)
        {
            // A row is every control in the list with that TabIndex; TextBoxes must also be
            // writable, enabled and visible, while ComboBoxes and CheckBoxes need only be enabled.
            return listView.FindVisualChildren<TextBox>().Where(x => x.TabIndex == rowIndex && !x.IsReadOnly && x.IsEnabled && x.IsVisible).
                Concat<Control>(listView.FindVisualChildren<ComboBox>().Where(x => x.TabIndex == rowIndex && x.IsEnabled))
              .Concat(listView.FindVisualChildren<CheckBox>().Where(x => x.TabIndex == rowIndex && x.IsEnabled));
        }
    }
}
