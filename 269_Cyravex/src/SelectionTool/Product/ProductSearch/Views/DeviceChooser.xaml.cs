/*
 * Code-behind for a WPF UserControl whose layout lives entirely in its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.ProductSearch.Views
{
    /// <summary>
    /// Interaktionslogik für DeviceChooser.xaml
    /// </summary>
    public partial class DeviceChooser : UserControl
    {
        public DeviceChooser()
        {
            // Loads the XAML content, which must happen before any named element is used.
            InitializeComponent();
        }
    }
}
