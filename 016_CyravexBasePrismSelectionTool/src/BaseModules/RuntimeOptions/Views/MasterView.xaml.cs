/*
 * WPF user control code-behind that adds no logic to its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Views
{
    /// <summary>
    /// Interaction logic for MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            // Loads the XAML markup; named elements stay null until this call.
            InitializeComponent();
        }
    }
}
