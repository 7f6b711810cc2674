using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal
{
    /// <summary>
    ///     The EncoderEvaluationViaSmc40Slot1View
    /// </summary>
    public partial class EncoderEvaluationViaSmc40Slot1View
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderEvaluationViaSmc40Slot1View" /> class.
        /// </summary>
        public EncoderEvaluationViaSmc40Slot1View()
        {
            // Loads the XAML markup for this view; named elements and bindings exist only after
            // this call.
            this.InitializeComponent();
        }
    }
}
