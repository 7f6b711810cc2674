/*
 * WPF user control code-behind that only loads its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Views
{
    /// <summary>
    /// Interaction logic for PanelsView.xaml
    /// </summary>
    public partial class PanelsView : UserControl
    {
        public PanelsView()
        {
            // Code that uses named elements must come after this call.
            InitializeComponent();
        }
    }
}
