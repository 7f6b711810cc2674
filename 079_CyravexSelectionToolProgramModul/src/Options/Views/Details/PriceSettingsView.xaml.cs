/*
 * Code-behind for a WPF user control that only loads its XAML markup.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views.Details
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PriceSettingsView.xaml
    /// </summary>
    public partial class PriceSettingsView : UserControl
    {
        public PriceSettingsView()
        {
            // Must run first so elements named in the XAML exist.
            this.InitializeComponent();
        }
    }
}
