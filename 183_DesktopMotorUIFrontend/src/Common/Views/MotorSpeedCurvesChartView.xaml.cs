namespace Desktop.Motor.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for MotorSpeedCurvesChartView.xaml
    /// </summary>
    public partial class MotorSpeedCurvesChartView
    {
        /// <summary>
        /// Partial class; the XAML half supplies the UserControl base and the named selector, popup
        /// button and chart.
        /// </summary>
        public MotorSpeedCurvesChartView()
        {
            InitializeComponent();
        }
    }
}
