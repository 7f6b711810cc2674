/*
 * User control code-behind that only loads its XAML layout during construction.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class InfeedLineView : UserControl
{
    public InfeedLineView()
    {
        InitializeComponent();
    }
}
