/*
 * WPF user control with an otherwise empty code-behind that its attribute excludes from coverage
 * analysis.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views
{
    /// <summary>
    /// Interaction logic for MultipleArticlesResultDetailsView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class MultipleArticlesResultDetailsView : UserControl
    {
        public MultipleArticlesResultDetailsView()
        {
            // Creates the element tree described in the matching XAML file.
            InitializeComponent();
        }
    }
}
