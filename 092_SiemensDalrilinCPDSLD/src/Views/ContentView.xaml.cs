/*
 * Creates the XAML-declared content when constructed; everything shown is defined in markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class ContentView : UserControl
{
    public ContentView()
    {
        InitializeComponent();
    }
}
