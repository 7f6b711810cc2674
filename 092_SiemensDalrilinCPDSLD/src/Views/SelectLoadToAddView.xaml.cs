/*
 * Code-behind for a WPF user control whose layout and bindings live entirely in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views
{
    /// <summary>
    /// Interaction logic for SelectLoadToAddView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class SelectLoadToAddView : UserControl
    {
        public SelectLoadToAddView()
        {
            // Creates the markup-defined elements and hooks up their declared events.
            InitializeComponent();
        }
    }
}
