/*
 * A WPF user control whose content is defined in its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik808DAdvanced.ControlPanels.Views;

public partial class MasterView : UserControl
{
    public MasterView()
    {
        // Loads that markup, creating the control's child elements.
        InitializeComponent();
    }
}
