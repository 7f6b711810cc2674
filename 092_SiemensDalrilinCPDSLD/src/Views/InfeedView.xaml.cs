/*
 * Code-behind for a WPF user control; everything it shows comes from its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.SLD.MainCircuit.Views;

namespace Siemens.Dalrilin.CPD.SLD.Views
{
    /// <summary>
    /// Interaction logic for InfeedView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class InfeedView : UserControl
    {
        public InfeedView()
        {
            // Builds the element tree from XAML; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
