/*
 * Only loads the markup-declared elements on construction; no logic lives here.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.CPD.SLD.Views;

[ExcludeFromCodeCoverage]
public partial class SingleLineDiagramView
{
    public SingleLineDiagramView()
    {
        InitializeComponent();
    }
}
