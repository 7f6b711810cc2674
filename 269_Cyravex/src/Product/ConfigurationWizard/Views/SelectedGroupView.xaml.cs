/*
 * Code-behind shell for a WPF control whose visual tree comes from XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Product.ConfigurationWizard.Views;

public partial class SelectedGroupView : UserControl
{
    public SelectedGroupView()
    {
        InitializeComponent();
    }
}
