/*
 * Code-behind for a user control that holds no logic of its own beyond InitializeComponent.
 */
using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.MotionProfile.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationCurvesView.xaml
    /// </summary>
    public partial class ConfigurationCurvesView : UserControl
    {
        public ConfigurationCurvesView()
        {
            InitializeComponent();
        }
    }
}
