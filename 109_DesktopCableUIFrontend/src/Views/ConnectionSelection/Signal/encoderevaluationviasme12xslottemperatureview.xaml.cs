using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal
{
    /// <summary>
    ///     The EncoderEvaluationViaSme12xSlotTemperatureView
    /// </summary>
    public partial class EncoderEvaluationViaSme12xSlotTemperatureView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderEvaluationViaSme12xSlotTemperatureView" /> class.
        /// </summary>
        public EncoderEvaluationViaSme12xSlotTemperatureView()
        {
            // Loads the markup compiled from the matching XAML file; without it this view would
            // render empty.
            this.InitializeComponent();
        }
    }
}
