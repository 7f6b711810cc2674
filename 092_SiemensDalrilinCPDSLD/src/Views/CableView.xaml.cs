/*
 * Loads this user control's markup-defined visuals in the constructor and holds no other logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class CableView : UserControl
{
    public CableView()
    {
        InitializeComponent();
    }
}
