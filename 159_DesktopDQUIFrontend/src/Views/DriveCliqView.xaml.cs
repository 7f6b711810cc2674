/*
 * Code-behind for a NavigatableView page whose constructor only loads its XAML layout.
 */
using Desktop.Common.UI.Frontend;
using System.Windows.Controls;

namespace Desktop.DQ.UI.Frontend.Views
{
    public partial class DriveCliqView : NavigatableView
    {
        public DriveCliqView()
        {
            this.InitializeComponent();
        }
    }
}
