/*
 * Code-behind for a WPF UserControl whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Views
{
    public partial class CpusView : UserControl
    {
        public CpusView()
        {
            InitializeComponent();
        }
    }
}
