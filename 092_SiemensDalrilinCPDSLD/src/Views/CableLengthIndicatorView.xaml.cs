/*
 * Code-behind whose constructor only builds the control's XAML-defined content through
 * InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class CableLengthIndicatorView : UserControl
{
    public CableLengthIndicatorView()
    {
        InitializeComponent();
    }
}
