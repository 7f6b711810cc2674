/*
 * Code-behind for a WPF user control whose constructor only loads its XAML, and it is excluded
 * from coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Siemens.Dalrilin.CPD.SLD.MainCircuit.Views;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Views
{
    /// <summary>
    /// Interaction logic for MainCircuitView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class MainCircuitView : UserControl
    {
        public MainCircuitView()
        {
            // Without this call none of the markup-defined content or bindings would be created.
            InitializeComponent();
        }
    }
}
