/*
 * The control's appearance and bindings are defined entirely in its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.AboutLicense.Views
{
    /// <summary>
    /// Interaktionslogik für StartupLicenseView.xaml
    /// </summary>
    public partial class StartupLicenseView : UserControl
    {
        public StartupLicenseView()
        {
            // Loads the compiled XAML into this instance; skipping it leaves no content.
            InitializeComponent();
        }
    }
}
