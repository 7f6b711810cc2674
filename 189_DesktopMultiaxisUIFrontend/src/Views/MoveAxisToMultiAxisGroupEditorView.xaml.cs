/*
 * WPF user control code-behind that only loads its XAML layout and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Multiaxis.UI.Frontend.Views
{
    /// <summary>
    /// Interaction logic for MoveAxisToMultiAxisGroupEditorView.xaml
    /// </summary>
    public partial class MoveAxisToMultiAxisGroupEditorView : UserControl
    {
        public MoveAxisToMultiAxisGroupEditorView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
