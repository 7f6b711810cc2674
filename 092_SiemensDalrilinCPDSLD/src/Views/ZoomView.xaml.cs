/*
 * Code-behind for a WPF user control; construction just loads the XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views
{
    /// <summary>
    /// Interaction logic for ZoomView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class ZoomView : UserControl
    {
        public ZoomView()
        {
            // Builds the element tree the XAML declares before the control is shown.
            InitializeComponent();
        }
    }
}
