/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.CpdAssistant.View;

/// <summary>
/// Interaction logic for CpdAssistantTileView.xaml
/// </summary>
[ExcludeFromCodeCoverage(Justification = "UI Code. No logic with components.")]
public partial class CpdAssistantTileView : UserControl
{
    public CpdAssistantTileView()
    {
        // This call must run first so the elements declared in the XAML exist.
        InitializeComponent();
    }
}
