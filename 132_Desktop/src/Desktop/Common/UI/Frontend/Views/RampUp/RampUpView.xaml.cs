using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views.RampUp
{
    /// <summary>
    ///     Interaction logic for RampUpView.xaml
    /// </summary>
    public partial class RampUpView : UserControl
    {
        public RampUpView()
        {
            // InitializeComponent builds the ramp-up view from XAML; named parts are null before
            // this call.
            InitializeComponent();
        }
    }
}
