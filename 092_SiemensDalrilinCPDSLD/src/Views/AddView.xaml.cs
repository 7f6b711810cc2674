/*
 * Code-behind for a WPF user control; its constructor only loads the control's XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

/// <summary>Interaction logic for AddView.xaml</summary>
[ExcludeFromCodeCoverage]
public partial class AddView : UserControl
{
    public AddView()
    {
        InitializeComponent();
    }
}
