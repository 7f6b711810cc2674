/*
 * WPF code-behind whose constructor only loads the control's XAML-defined markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.Product.Panels.Modules.Accessories.Views
{
    public partial class ArticleInformationView : UserControl
    {
        public ArticleInformationView()
        {
            InitializeComponent();
        }
    }
}
