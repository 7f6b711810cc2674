/*
 * WPF user control code-behind whose constructor only loads the markup, so any data context or
 * behaviour has to come from the XAML or the hosting code.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels;
using Cyravex.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Views
{
    /// <summary>
    /// Interaction logic for ArticleSelectorView.xaml
    /// </summary>
    public partial class ArticleSelectorView : UserControl
    {
        public ArticleSelectorView()
        {
            // Builds the elements declared in the XAML; it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
