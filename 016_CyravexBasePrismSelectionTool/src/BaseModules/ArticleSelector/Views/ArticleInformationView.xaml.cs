/*
 * WPF code-behind for a user control; the class adds no logic, and its constructor only loads the
 * control's XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Views
{
    /// <summary>
    /// Interaction logic for ArticleInformationView.xaml
    /// </summary>
    public partial class ArticleInformationView : UserControl
    {
        public ArticleInformationView()
        {
            // Builds the element tree from the XAML; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
