/*
 * Code-behind for a WPF user control that holds no logic; its attribute excludes it from code
 * coverage, and its constructor only loads the XAML layout.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    /// <summary>
    /// Interaction logic for CalculateButtonAndResultList.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class CalculateButtonAndResultList : UserControl
    {
        public CalculateButtonAndResultList()
        {
            InitializeComponent();
        }
    }
}
