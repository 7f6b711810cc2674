/*
 * The control has no behaviour of its own here, and its layout comes from the XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Views
{
    /// <summary>
    /// Interaktionslogik für AboutLicenseView.xaml
    /// </summary>
    public partial class AboutLicenseView : UserControl
    {

        public AboutLicenseView()
        {
            // Builds the XAML content; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
