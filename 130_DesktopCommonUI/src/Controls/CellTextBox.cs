// Added for the build: the text box of a table input cell, which the load and DQ views (172, 159) place and move focus from.
using System.Windows.Controls;

namespace Desktop.Common.UI.Controls
{
    /// <summary>
    /// Text box of an input cell; the views move focus from it on Enter, like the text boxes of the SizerTable.
    /// </summary>
    public class CellTextBox : TextBox
    {
    }
}
