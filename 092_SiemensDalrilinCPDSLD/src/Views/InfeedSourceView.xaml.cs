/*
 * Code-behind for a WPF user control with no behavior of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views
{
    /// <summary>
    /// Interaction logic for InfeedSourceView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class InfeedSourceView : UserControl
    {
        public InfeedSourceView()
        {
            // Loads the XAML so the named elements exist once the constructor returns.
            InitializeComponent();
        }

    }
}
