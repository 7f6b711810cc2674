/*
 * User control without behaviour of its own; the constructor only builds the XAML-declared element
 * tree.
 */
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.AdapterGearedViews;

/// <summary>
/// Interaktionslogik für SumStateConfigView.xaml
/// </summary>
public partial class SumStateConfigView : UserControl
{
    public SumStateConfigView()
    {
        InitializeComponent();
    }
}
