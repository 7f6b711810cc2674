/*
 * WPF user control whose constructor only builds the layout declared in its XAML markup.
 */
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.LineModule.Views
{
    public partial class AxisValidationView : UserControl
    {
        public AxisValidationView()
        {
            InitializeComponent();
        }
    }
}
