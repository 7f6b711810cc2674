/*
 * Code-behind for a WPF user control whose content is defined entirely in its XAML; the class adds
 * no behaviour of its own.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.Views
{
    /// <summary>
    /// Interaction logic for ArticleChooserDetailsView.xaml
    /// </summary>
    public partial class ArticleChooserDetailsView : UserControl
    {
        public ArticleChooserDetailsView()
        {
            // Loads the compiled XAML into this control.
            InitializeComponent();
        }
    }
}
