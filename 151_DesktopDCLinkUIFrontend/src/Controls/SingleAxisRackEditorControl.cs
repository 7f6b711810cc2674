/*
 * Declares a WPF control whose only member is an empty public constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Controls
{
    public class SingleAxisRackEditorControl : Control
    {
        public SingleAxisRackEditorControl()
        {
        }
    }
}
