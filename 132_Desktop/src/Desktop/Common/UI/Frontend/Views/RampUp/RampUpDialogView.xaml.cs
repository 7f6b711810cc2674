/*
 * WPF user control defined wholly by its XAML; the constructor just loads it.
 */
using System.Windows.Controls;

namespace Desktop.Common.UI.Frontend.Views.RampUp
{
    public partial class RampUpDialogView : UserControl
    {
        public RampUpDialogView()
        {
            InitializeComponent();
        }
    }
}
