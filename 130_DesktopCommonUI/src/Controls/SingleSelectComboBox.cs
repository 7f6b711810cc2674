// Combo box for one choice out of a list, which 183's dimensioning views place by name (the class was missing).
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls
{
    /// <summary>
    /// A combo box that holds one selected item; the selection binds like any ComboBox's.
    /// </summary>
    public class SingleSelectComboBox : ComboBox
    {
    }
}
