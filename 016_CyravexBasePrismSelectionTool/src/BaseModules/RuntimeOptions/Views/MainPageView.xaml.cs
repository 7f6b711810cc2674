/*
 * Code-behind for a WPF UserControl; its constructor only builds the layout declared in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Views
{
    public partial class MainPageView : UserControl
    {    
        public MainPageView()
        {
            InitializeComponent();
        }
    }
}
