/*
 * Plain WPF user control; constructing it just loads the XAML layout.
 */
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;


public partial class OptionsView : UserControl
{
    public OptionsView()
    {
        InitializeComponent();
    }
}
