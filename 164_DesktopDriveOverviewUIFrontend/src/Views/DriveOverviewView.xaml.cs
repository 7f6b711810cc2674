/*
 * Code-behind for a navigatable view; the constructor loads its XAML-defined layout.
 */
using Desktop.Common.UI.Frontend;
using Desktop.DriveOverview.UI.Frontend.Controls;

namespace Desktop.DriveOverview.UI.Frontend.Views;

public partial class DriveOverviewView : NavigatableView
{
    public DriveOverviewView()
    {
        InitializeComponent();
    }
}
