/*
 * WPF user control code-behind with no logic beyond loading its layout, which is defined in XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.Views;

/// <summary>
/// Interaction logic for CompactInfeedView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class CompactInfeedView : UserControl
{
    /// <summary>
    /// InitializeComponent loads the XAML markup that builds this control's elements.
    /// </summary>
    public CompactInfeedView() => this.InitializeComponent();
}
