/*
 * Code-behind for a user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Desktop.DriveOverview.UI.Frontend.Views.SubViews;

public partial class AxisGeneralView : UserControl
{
    public AxisGeneralView() 
    {
        InitializeComponent();
    }
}
