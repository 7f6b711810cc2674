/*
 * The constructor instantiates the markup layout; the attribute keeps the class out of coverage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class LoadFeederNameView : UserControl
{
    public LoadFeederNameView()
    {
        InitializeComponent();
    }
}
