/*
 * Code-behind for the documentation master view; the constructor only loads the XAML layout
 * through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Views
{
    /// <summary>
    /// Interaction logic for DocumentationMasterView.xaml
    /// </summary>
    public partial class DocumentationMasterView
    {
        public DocumentationMasterView()
        {
            InitializeComponent();
        }
    }
}
