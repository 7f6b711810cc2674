/*
 * The constructor calls InitializeComponent, which parses the compiled markup and builds this
 * control.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class DirectStarterView : UserControl
{
    public DirectStarterView()
    {
        InitializeComponent();
    }
}
