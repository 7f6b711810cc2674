/*
 * WPF user control with no code-behind logic of its own; its content lives in the paired XAML
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    /// <summary>
    /// Interaction logic for AddFeederDialogView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class AddFeederDialogView : UserControl
    {
        public AddFeederDialogView()
        {
            // Loads that XAML, and named elements stay null until it has run.
            InitializeComponent();
        }
    }
}
