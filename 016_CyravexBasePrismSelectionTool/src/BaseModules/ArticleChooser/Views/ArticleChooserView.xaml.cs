/*
 * WPF user control code-behind with no logic of its own; its layout comes entirely from the paired
 * XAML file.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.Views
{
    /// <summary>
    /// Interaction logic for ArticleChooserView.xaml
    /// </summary>
    public partial class ArticleChooserView : UserControl
    {
        public ArticleChooserView()
        {
            // Builds the visual tree from the XAML markup.
            InitializeComponent();
        }
    }
}
