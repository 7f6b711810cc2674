/*
 * Builds the control's markup-defined elements on construction and contains no other code.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class FuseView : UserControl
{
    public FuseView()
    {
        InitializeComponent();
    }
}
