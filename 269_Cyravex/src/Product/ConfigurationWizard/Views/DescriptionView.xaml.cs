/*
 * Holds no logic beyond building this control from its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Product.ConfigurationWizard.Views;

public partial class DescriptionView : UserControl
{
    public DescriptionView()
    {
        InitializeComponent();
    }
}
