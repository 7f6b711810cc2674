using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.Views;

/// <summary>
/// Interaction logic for ArrowView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class ArrowView : UserControl
{
    /// <summary>
    /// InitializeComponent is generated from the XAML and builds the element tree; without it the
    /// view would render empty, so keep this call in the constructor.
    /// </summary>
    public ArrowView() => this.InitializeComponent();
}
