/*
 * Code-behind for a WPF user control; the constructor only builds the content defined in its XAML.
 */
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views.Combi
{
    /// <summary>
    /// Interaction logic for AssignmentView.xaml
    /// </summary>
    public partial class AssignmentView : UserControl
    {
        public AssignmentView()
        {
            InitializeComponent();
        }
    }
}
