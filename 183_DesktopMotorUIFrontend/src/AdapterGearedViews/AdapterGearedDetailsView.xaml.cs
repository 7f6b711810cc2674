/*
 * WPF user control code-behind whose constructor just loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;

public partial class AdapterGearedDetailsView : UserControl
{
    public AdapterGearedDetailsView()
    {
        InitializeComponent();
    }
}
