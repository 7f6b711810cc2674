/*
 * Code-behind for a WPF user control that only builds itself from its XAML, with no added fields
 * or handlers.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticlesSelector.Views
{
    /// <summary>
    /// Interaction logic for AccessoriesChooserView.xaml
    /// </summary>
    public partial class AccessoriesChooserView : UserControl
    {
        public AccessoriesChooserView()
        {
            // Applies the control's compiled XAML.
            InitializeComponent();
        }
    }
}
