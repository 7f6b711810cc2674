/*
 * Code-behind for a user control whose constructor loads its markup-defined layout and does
 * nothing more.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class ReversingStarterView : UserControl
{
    public ReversingStarterView()
    {
        InitializeComponent();
    }
}
