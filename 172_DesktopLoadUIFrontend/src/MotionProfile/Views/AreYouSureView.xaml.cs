/*
 * Code-behind for a user control that only builds its XAML-defined content.
 */
using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MotionProfile.Views
{
    public partial class AreYouSureView : UserControl
    {
        public AreYouSureView()
        {
            InitializeComponent();
        }
    }
}
