/*
 * WPF user control code-behind; its constructor only loads the paired XAML layout.
 */
using System.Windows.Controls;

namespace Cyravex.Product.ConfigurationWizard.Views;

public partial class ConfigurationWizardMasterView : UserControl
{
    public ConfigurationWizardMasterView()
    {
        InitializeComponent();
    }
}
