using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    /// <summary>
    /// Interaction logic for FeederIecSinamicsShowIcc.xaml
    /// </summary>
    public partial class FeederIecSinamicsShowIcc : UserControl
    {
        /// <summary>
        /// Only this constructor is excluded from coverage, not the whole class, so anything added
        /// to the class later is still measured.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public FeederIecSinamicsShowIcc() // pragma: no cover
        {
            // Loads the layout declared in the matching XAML file. Without this call the control
            // shows nothing.
            InitializeComponent();
        }
    }
}
