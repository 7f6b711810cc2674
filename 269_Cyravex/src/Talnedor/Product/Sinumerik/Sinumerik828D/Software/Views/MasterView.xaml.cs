/*
 * WPF user control code-behind whose constructor only loads the XAML layout, with
 * missing-XML-comment warnings suppressed.
 */
#pragma warning disable CS1591
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Sinumerik828D.Software.Views
{
    /// <summary>
    /// Interaction logic for MasterView.xaml
    /// </summary>
    public partial class MasterView : UserControl
    {
        public MasterView()
        {
            // Builds the XAML-defined element tree; named child elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
#pragma warning restore CS1591
