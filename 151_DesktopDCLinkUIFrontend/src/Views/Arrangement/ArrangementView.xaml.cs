using System.Windows.Controls;
using Desktop.Common.UI.Frontend;

namespace Desktop.DCLink.UI.Frontend.Views.Arrangement;

/// <summary>
/// Interaction logic for ArrangementView.xaml
/// </summary>
public partial class ArrangementView : NavigatableView
{
    public ArrangementView()
    {
        // Connects the XAML's named elements and handlers to this instance.
        InitializeComponent();
    }
}
