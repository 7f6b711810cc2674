/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.MotionControl.Views 
{
    /// <summary>
    ///     Интерактивная логика для MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            // Generated from the XAML; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
