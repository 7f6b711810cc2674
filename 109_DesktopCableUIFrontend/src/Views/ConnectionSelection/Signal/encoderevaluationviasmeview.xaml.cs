using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal
{
    /// <summary>
    ///     The EncoderEvaluationViaSmeView
    /// </summary>
    public partial class EncoderEvaluationViaSmeView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncoderEvaluationViaSmeView" /> class.
        /// </summary>
        public EncoderEvaluationViaSmeView()
        {
            // Creates the elements and bindings declared in XAML; later constructor logic should
            // follow this call.
            this.InitializeComponent();
        }
    }
}
