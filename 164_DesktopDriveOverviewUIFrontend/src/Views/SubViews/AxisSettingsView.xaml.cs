/*
 * User control code-behind; the constructor just builds the content declared in XAML.
 */
using System.Windows.Controls;

namespace Desktop.DriveOverview.UI.Frontend.Views.SubViews;

public partial class AxisSettingsView : UserControl
{
    public AxisSettingsView()
    {
        InitializeComponent();
    }
}
