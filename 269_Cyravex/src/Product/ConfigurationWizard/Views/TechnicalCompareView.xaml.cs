/*
 * The constructor only runs InitializeComponent, which must precede any use of named XAML
 * elements.
 */
using System.Windows.Controls;

namespace Cyravex.Product.ConfigurationWizard.Views;

public partial class TechnicalCompareView : UserControl
{
    public TechnicalCompareView()
    {
        InitializeComponent();
    }
}
