/*
 * Loads the XAML layout in the constructor; the control has no other code-behind logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class TextBlockView : UserControl
{
    public TextBlockView()
    {
        InitializeComponent();
    }
}
