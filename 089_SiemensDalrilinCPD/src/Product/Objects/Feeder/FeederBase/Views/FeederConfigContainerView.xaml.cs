/*
 * WPF user control whose appearance is defined wholly in XAML; the code-behind only builds it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    /// <summary>
    ///     Interaction logic for FeederConfigContainerView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class FeederConfigContainerView : UserControl
    {
        public FeederConfigContainerView()
        {
            // Must run before any named element from the markup is used.
            InitializeComponent();
        }
    }
}
