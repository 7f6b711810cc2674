using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal
{
    /// <summary>
    ///     The EncoderEvaluationViaSmcView
    /// </summary>
    public partial class EncoderEvaluationViaSmcView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderEvaluationViaSmcView" /> class.
        /// </summary>
        public EncoderEvaluationViaSmcView()
        {
            // Must run before constructor code that reads named controls, which stay null until it
            // returns.
            this.InitializeComponent();
        }
    }
}
