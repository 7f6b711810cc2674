/*
 * WPF code-behind whose only logic is building its XAML-defined content on construction.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.ProductSearch.Views.Popup
{
    public partial class InfoPopupView
    {
        public InfoPopupView()
        {
            InitializeComponent();
        }
    }
}
