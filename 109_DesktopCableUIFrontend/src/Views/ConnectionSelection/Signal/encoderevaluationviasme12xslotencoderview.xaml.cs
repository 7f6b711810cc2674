using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal
{
    /// <summary>
    ///     The EncoderEvaluationViaSme12xSlotEncoderView
    /// </summary>
    public partial class EncoderEvaluationViaSme12xSlotEncoderView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderEvaluationViaSme12xSlotEncoderView" /> class.
        /// </summary>
        public EncoderEvaluationViaSme12xSlotEncoderView()
        {
            // Creates the controls declared in XAML, so code added below may use them but code
            // above may not.
            this.InitializeComponent();
        }
    }
}
