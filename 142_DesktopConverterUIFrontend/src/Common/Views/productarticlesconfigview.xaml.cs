/*
 * Code-behind for a user control; the constructor only loads its XAML-defined content and adds no
 * logic.
 */
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for ProductArticlesConfigView.xaml
    /// </summary>
    public partial class ProductArticlesConfigView : UserControl
    {
        public ProductArticlesConfigView()
        {
            InitializeComponent();
        }
    }
}
