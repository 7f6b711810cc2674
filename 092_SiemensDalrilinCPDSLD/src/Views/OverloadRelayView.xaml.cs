/*
 * Builds the XAML-declared element tree during construction and defines nothing further.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class OverloadRelayView : UserControl
{
    public OverloadRelayView()
    {
        InitializeComponent();
    }
}
