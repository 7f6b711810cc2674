/*
 * Declares callbacks for key presses, focus loss and focus gain, each given a tuple that starts
 * with an integer.
 */
using System;
using System.Windows.Input;

namespace Desktop.Common.UI.Controls.SizerTable
{
    public interface ISizerFocusableComposition
    {
        void OnKeyPress(Tuple<int, bool> item, KeyEventArgs e);
        void OnFocusLost(Tuple<int, string> item);
        void OnGetFocus(Tuple<int, string> item);
        /// <summary>
        /// Drag-drop completion passes only a column index, not a tuple.
        /// </summary>
        void OnDragDropExecuted(int columnIndex);
    }
}
