/*
 * Code-behind for another WPF user control; constructing it just loads the visual tree defined in
 * its markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.CpdAssistant.View;

/// <summary>
/// Interaction logic for CpdAssistantView.xaml
/// </summary>
[ExcludeFromCodeCoverage(Justification = "UI Code. No logic with components.")]
public partial class CpdAssistantView : UserControl
{
    public CpdAssistantView()
    {
        // Creates the elements declared in the XAML before anything uses them.
        InitializeComponent();
    }
}
