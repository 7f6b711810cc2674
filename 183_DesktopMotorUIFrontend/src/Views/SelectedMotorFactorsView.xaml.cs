/*
 * User control whose code-behind only loads its markup through InitializeComponent, with no logic
 * of its own.
 */
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Views
{
    /// <summary>
    /// Interaction logic for SelectedMotorFactorsView.xaml
    /// </summary>
    public partial class SelectedMotorFactorsView : UserControl
    {
        public SelectedMotorFactorsView()
        {
            InitializeComponent();
        }
    }
}
