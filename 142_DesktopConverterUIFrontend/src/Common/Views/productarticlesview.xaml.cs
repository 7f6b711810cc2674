/*
 * Code-behind for a user control; the constructor only loads its XAML-defined content and adds no
 * logic.
 */
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for ProductArticlesView.xaml
    /// </summary>
    public partial class ProductArticlesView : UserControl
    {
        public ProductArticlesView()
        {
            InitializeComponent();
        }
    }
}
