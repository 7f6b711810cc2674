/*
 * Only calls InitializeComponent, so the markup-declared elements exist once the view is
 * constructed.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class CompactSingleLineDiagramView
{
    public CompactSingleLineDiagramView()
    {
        InitializeComponent();
    }
}
