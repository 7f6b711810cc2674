/*
 * Code-behind whose only work is loading the markup-declared layout when the control is
 * constructed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class StarDeltaStarterView : UserControl
{
    public StarDeltaStarterView()
    {
        InitializeComponent();
    }
}
