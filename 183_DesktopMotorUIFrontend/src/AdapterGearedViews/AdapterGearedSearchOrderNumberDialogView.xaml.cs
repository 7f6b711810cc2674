/*
 * Logic-free WPF user control code-behind; the constructor only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;

public partial class AdapterGearedSearchOrderNumberDialogView : UserControl
{
    public AdapterGearedSearchOrderNumberDialogView()
    {
        InitializeComponent();
    }
}
