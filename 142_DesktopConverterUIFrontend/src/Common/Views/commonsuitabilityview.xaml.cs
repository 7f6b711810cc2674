/*
 * Code-behind for a user control whose constructor only loads the XAML-defined content, with no
 * further logic or state.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for CommonSuitabilityView.xaml
    /// </summary>
    public partial class CommonSuitabilityView : UserControl
    {
        public CommonSuitabilityView()
        {
            InitializeComponent();
        }
    }
}
