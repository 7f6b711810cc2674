namespace Desktop.Motor.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for MotorTimeCurvesChartView.xaml
    /// </summary>
    public partial class MotorTimeCurvesChartView
    {
        /// <summary>
        /// Partial class; the XAML half supplies the UserControl base and the named selector, popup
        /// button and chart.
        /// </summary>
        public MotorTimeCurvesChartView()
        {
            InitializeComponent();
        }
    }
}
