/*
 * Code-behind for a WPF user control whose whole appearance comes from its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.Views;

/// <summary>
/// Interaction logic for InfeedTableView.xaml
/// </summary>
[ExcludeFromCodeCoverage]
public partial class InfeedTableView : UserControl
{
    /// <summary>
    /// Loads the XAML-defined content when the control is constructed.
    /// </summary>
    public InfeedTableView() => this.InitializeComponent();
}
