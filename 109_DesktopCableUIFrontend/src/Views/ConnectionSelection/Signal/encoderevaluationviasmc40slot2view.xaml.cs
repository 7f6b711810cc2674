using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal
{
    /// <summary>
    ///     The EncoderEvaluationViaSmc40Slot2View
    /// </summary>
    public partial class EncoderEvaluationViaSmc40Slot2View
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderEvaluationViaSmc40Slot2View" /> class.
        /// </summary>
        public EncoderEvaluationViaSmc40Slot2View()
        {
            // Builds the element tree from the XAML half of this partial class, so keep it first.
            this.InitializeComponent();
        }
    }
}
